/*
 * Steers the car through the children of the scene object named Race, sending setwheel and gas
 * messages every frame.
 */
using UnityEngine;

public class checkpointgit : MonoBehaviour {

	Transform pathlar;
	int sirasi;
	bool reverse;

	void Start () {
		pathlar=GameObject.Find ("Race").transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		// The index wraps to 0 after the last child.
		if(sirasi>=pathlar.childCount){
			sirasi=0;


		}
		Vector3 n=transform.InverseTransformPoint (pathlar.GetChild (sirasi).transform.position);
		float c = n.x/n.magnitude;
		Vector3 pp=pathlar.GetChild(sirasi).transform.position;
		pp.y=transform.position.y;
		float dmesafe=float.MaxValue;
		// Coming within 14 units on the flat selects the next checkpoint. reverse is never set
		// here, so the index only increases.
		if((dmesafe=Vector3.Distance(pp,transform.position))<14){
			if(reverse){
				sirasi--;
			}else{
			sirasi++;
			}
		}
		float gaz ;

		gaz=1;
		// Gas drops to 0.6 near a checkpoint.
		if(dmesafe<12)gaz=0.6f;
		gameObject.SendMessage ("setwheel", c);
				gameObject.SendMessage ("gas", gaz);
	}
}
