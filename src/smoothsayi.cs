using UnityEngine;
using UnityEngine.UI;

public class smoothsayi : MonoBehaviour {
	public int target;
	float curr;
	private Text t;
	// Use this for initialization
	void Start () {
		t=GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		curr=Mathf.Lerp(curr,target,Time.deltaTime);
		t.text=curr.ToString("0.00");
	}
}
