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
	    Vector3 vector3 = Quaternion.AngleAxis(rigidbody.angularVelocity.magnitude * 57.29578f * stability / speed, rigidbody.angularVelocity) * transform.up;
	    Vector3 vector31 = Vector3.Cross(vector3, Vector3.up);
	    rigidbody.AddTorque(vector31 * speed * speed);
	}
}
