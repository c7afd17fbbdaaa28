/*
 * Each physics step adds torque that turns the body's up axis back toward world up.
 */
using UnityEngine;

public class stabilize : MonoBehaviour {

	// Use this for initialization
	
	public float stability = 0.3f;
	public float speed = 2.0f;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate () {
	    // Predicts up after the current spin; AngleAxis takes degrees, so angular speed is
	    // converted and scaled by stability/speed.
	    Vector3 up = Quaternion.AngleAxis(rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg * stability / speed, rigidbody.angularVelocity) * transform.up;
	    Vector3 dir = Vector3.Cross(up, Vector3.up);
	    rigidbody.AddTorque(dir * speed * speed);
	}
}
