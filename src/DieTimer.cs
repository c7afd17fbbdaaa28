/*
 * Destroys its GameObject dieTime seconds after Start, which is 10 by default.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour {
	/// <summary>
	/// PS This script is necessary for the proper stop of particle system
	/// </summary>
	float t;
	public float dieTime = 10f;

	void Start(){
		Invoke ("Kill", dieTime);
	}

	void Kill(){
		Destroy(gameObject);
	}

}
