using UnityEngine;
using UnityEngine.UI;

public class loadingdot : MonoBehaviour {
	Text texti;
	float time;
	int add;
	// Use this for initialization
	void Start () {
		time=Time.time;
		texti=GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-time>0.5f){
			if (add==3) {
				texti.text=texti.text.Remove(texti.text.Length-3);
				add=0;
			}
			texti.text=texti.text+".";
			add=add+1;
			time=Time.time;
		}
	}
}
