/*
 * On each physics step, this object moves and turns part of the way toward the target, so it
 * trails the target smoothly.
 */
using UnityEngine;

public class carmgec : MonoBehaviour {

	public Transform target; 

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {

		if (target) {
			
			// With a delta time of 0.02, t is 0.04, so each step covers a small share of the
			// remaining gap.
			transform.position = Vector3.Slerp(transform.position,target.transform.position,Time.deltaTime*2);
			transform.rotation = Quaternion.Slerp(transform.rotation,target.transform.rotation,Time.deltaTime*2);

		}
	
	}
}
