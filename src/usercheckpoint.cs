/*
 * Moves the object named "checkpoint" along the children of "Race". When this object comes within
 * 9 units of the current child at its own height, the index advances and the marker jumps to the
 * next child.
 */
using UnityEngine;

public class usercheckpoint : MonoBehaviour {
	Transform pathlar;
	int sirasi;
	Transform checkpoint;
	// Use this for initialization
	bool reverse;
	void Start () {
		pathlar=GameObject.Find("Race").transform;
		checkpoint=GameObject.Find("checkpoint").transform;
		checkpoint.position=pathlar.GetChild(sirasi).position;
	}
	
	// Update is called once per frame
	void Update () {
		if(sirasi>=pathlar.childCount){
			sirasi=0;
		}
		var pathpos=pathlar.GetChild(sirasi).transform.position;
		pathpos.y=transform.position.y;
		float dist=0;
		if((dist=Vector3.Distance(pathpos,transform.position))<9){
			if(reverse){
					sirasi--;
				}
				else {
			sirasi++;
				}
			// The modulo shows child 0 when the index equals childCount, before Update resets it
			// to 0 on the next frame.
			checkpoint.position=pathlar.GetChild(sirasi%pathlar.childCount).position;
		}
	}
}
