/*
 * Jitters a UI Text: every 0.1 s it moves the Text between -5 and 4 units from its start position
 * and tilts it a few degrees at random.
 */
using UnityEngine;
using UnityEngine.UI;

public class hareketliyazi : MonoBehaviour {
	Text texti;
	Vector3 defpos;
	float time;
	// Use this for initialization
	void Start () {
		texti=GetComponent<Text>();
		defpos=texti.rectTransform.position;
		time=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time-time>0.1f){
		time=Time.time;
		texti.rectTransform.position=defpos+new Vector3 (Random.Range(-5,5),Random.Range(-5,5),0);
		texti.rectTransform.rotation=Quaternion.Euler (new Vector3(Random.Range(-2,2),Random.Range(-3,3),Random.Range(-5,5)));
		}
	}
}
