/*
 * Drives an enemy car at full gas, steering toward the Player-tagged object. If it stays slow long
 * enough, it reverses with mirrored steering for 1.7 seconds and then resumes the chase.
 */
using UnityEngine;

public class dusmanscript : MonoBehaviour {

	enum arabadurum: int{daliyo=3,gerivites=4};

	arabadurum durum=arabadurum.daliyo;
	GameObject target;
	Rect cevre;

	float yavassure;
	float gerisure;
	void Start () {
		target=GameObject.FindGameObjectWithTag ("Player");
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 hi=rigidbody.velocity;
		// yavassure grows by 0.1 on each frame slower than 3 and shrinks by 0.1 on faster frames.
		// Above 10, which means over 100 more slow frames than fast ones, reversing starts.
		if(hi.magnitude<3)
		yavassure+=0.1f;
		else if(yavassure>0)yavassure-=0.1f;
		if(yavassure>10){
			durum=arabadurum.gerivites;
		}


		switch(durum){
		case arabadurum.daliyo:
			Vector3 n=transform.InverseTransformPoint(target.transform.position);
			float c=n.x/n.magnitude;
			gameObject.SendMessage ("gas",1 );
			gameObject.SendMessage ("setwheel", c);
			break;
		case arabadurum.gerivites:
			gerisure+=Time.deltaTime;
			if(gerisure>1.7f){
				// Both timers reset, so the car must become slow again before the next reversal.
				gerisure=yavassure=0;
				durum=arabadurum.daliyo;
			}else{
				Vector3 k=transform.InverseTransformPoint (target.transform.position);
				float f=k.x/k.magnitude;
				gameObject.SendMessage ("setwheel", -f);
				gameObject.SendMessage ("gas", -1);
			}
			break;
		}
	}
}
