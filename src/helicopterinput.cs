/*
 * Passes joystick values on to two rotors: tilt goes to the main rotor's parent and to the tail
 * rotor's motorkademe, and throttle goes to the main rotor's kademe.
 */
using UnityEngine;

public class helicopterinput : MonoBehaviour {

	public heliengine anarotor;
	public heliengine yanrotor;

	public void setsağsol(float ileri,float sağ){
		anarotor.transform.parent.localRotation = Quaternion.Euler(sağ,0,ileri);
		yanrotor.motorkademe = ileri;
	}
	
	public void setgaz(float gaz){
		anarotor.kademe = gaz;
	}
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
