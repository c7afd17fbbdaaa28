/*
 * At start, moves the rigidbody's centre of mass to the local position of the com object.
 */
using UnityEngine;

public class centermass : MonoBehaviour {

	// Use this for initialization
	
	public GameObject com;

	void Start () {
		
		rigidbody.centerOfMass = com.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
