using UnityEngine;
using UnityEngine.UI;

public class timemode : MonoBehaviour {
	public float time=120;
	public Text timeleft;
	public GameObject complete;
	bool finished;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(finished){
		return;
	}
	if(time<=0){
		if(complete)
			complete.SetActive(true);
		finished=true;
		Money.Save();
		return;
	}
	time-=Time.deltaTime;
	timeleft.text=time.ToString("0");
	}
}
