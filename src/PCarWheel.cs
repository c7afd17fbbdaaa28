/*
 * Component with empty Start and Update; it does nothing at runtime.
 */
using UnityEngine;

public class PCarWheel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
