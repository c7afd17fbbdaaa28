/*
 * Each physics step adds torque whose axis comes from the spin and the forward direction, scaled
 * by the squared speed field.
 */
using UnityEngine;

public class arabadüzlet : MonoBehaviour {
	public float stability=0.3f;
	public float speed=2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FixedUpdate(){

		Quaternion deltaRotation = Quaternion.AngleAxis( rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg * stability / speed , rigidbody.angularVelocity );
		Vector3 up=deltaRotation*transform.forward;
		Vector3 dir=Vector3.Cross(up, new Vector3(1,0,0));
		// Speed has a floor of 200: a forward speed of 30 gives 300, so the torque scale is 90000.
		speed = Mathf.Max( Vector3.Dot (rigidbody.velocity,transform.forward)*10
		                  , 200 );
		rigidbody.AddTorque (dir * speed*speed);
		
	}
}
