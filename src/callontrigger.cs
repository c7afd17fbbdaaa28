/*
 * Passes this object's collisions on to the assigned itrigger, when one is set.
 */
using UnityEngine;

public class callontrigger : MonoBehaviour {
	public itrigger trig;
	void OnCollisionEnter (Collision other){
		if(trig!=null)
		trig.ontrigger (other);
	}
}
