/*
 * Each frame, sends the device's x tilt as a setwheel message to the handleinput's gidecek.
 */
using UnityEngine;

public class accelerometer : MonoBehaviour {

	handleinput input;
	// Use this for initialization
	void Start () {
		input=transform.root.gameObject.GetComponent<handleinput>();
	}
	
	// Update is called once per frame
	void Update () {
		input.gidecek.SendMessage ("setwheel",Input.acceleration.x);
	}
}
