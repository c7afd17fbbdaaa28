/*
 * Runs one rotor every physics step. It pushes the root rigidbody at the rotor's position along an
 * up axis with strength motorseysi and eases motorseysi toward kademe times 1000, scaled up near
 * the ground. It then turns the rotor through its transform or its hinge joint. A tail rotor
 * (yanmotormu) takes its value from motorkademe, and the main rotor sets the engine sound pitch.
 */
using UnityEngine;

public class heliengine : MonoBehaviour {
	
	public float kademe = 0f;
	
	public bool yanmotormu=false;
	
	public float motorkademe;
	public float motorseysi = 1;
	
	public float forcefactor = 1;
	
	RaycastHit hit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void FixedUpdate(){
		
		if(!yanmotormu){
			// The parent's up axis is scaled 5 on x and z but 2 on y, so a tilted parent pushes
			// sideways more than upward.
			transform.root.rigidbody.AddForceAtPosition(Vector3.Scale(transform.parent.up,new Vector3(motorseysi*5,motorseysi*2,motorseysi*5)),transform.position,ForceMode.Force);
		}
		else{
			transform.root.rigidbody.AddForceAtPosition(Vector3.Scale(transform.up,new Vector3(motorseysi,motorseysi,motorseysi)),transform.position,ForceMode.Force);
		}
		
		if( Physics.Raycast(transform.position,-transform.up,out hit,10)){
			// Ground effect: a hit at distance 1 gives 10/1.5 ≈ 6.7, a hit at 10 gives about 0.67,
			// and no hit gives 1.
			forcefactor = (10-hit.distance+1)/1.5f;
		}
		
		else{
			forcefactor = 1;
		}
		
		if(motorseysi < kademe*1000){
			// A Lerp by Time.deltaTime closes only a fraction of the gap each step, so speed
			// changes ease in.
			motorseysi = Mathf.Lerp(motorseysi,kademe*1000*forcefactor,Time.deltaTime);
		}
		else{
			motorseysi = Mathf.Lerp(motorseysi,kademe*1000*forcefactor,Time.deltaTime);
		}
		
		if(!rigidbody){
			transform.Rotate(0,motorseysi,0);
		}else{
			var jm = hingeJoint.motor;
			jm.targetVelocity = motorseysi;
			jm.freeSpin = true;
			jm.force = kademe*100;
			hingeJoint.motor = jm;
		}
		
		if(yanmotormu){
			// This runs after the Lerp, so a tail rotor always ends the step at motorkademe times
			// 200.
			motorseysi = motorkademe*200;
		}
		else{
			// At motorseysi 5000 the pitch is 0.85.
			transform.root.audio.pitch = (Mathf.Abs(motorseysi)/5000)-0.15f;
		}
		
		
	}
}
