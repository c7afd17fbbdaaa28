/*
 * Drives an AI car toward the Player through a small state machine. In normal it waits until the
 * Player is more than 90° away from its forward direction, then accelerates into gidipvurcak. Once
 * its x,z position leaves the rectangle from (10,10) to (60,60) it switches to daliyo and steers
 * at the Player under gas. A car that stays slow for too long backs up in gerivites for 1.7 s.
 */
using System;
using System.Linq;
using UnityEngine;

public class testai:MonoBehaviour {
	enum arabadurum {
		normal,
		gidipvurcak,
		daliyo=3,
		gerivites=4
	};
	GameObject target;
	arabadurum durum;
	Rect cevre;
	float yavassure;
	float gerisure;
	public testai() {
	}
	
	void Start()
	{		
		target=GameObject.FindGameObjectWithTag("Player");
		cevre=new Rect(10,10,50,50);
	}
	
	void Update()
	{
		var hiz=rigidbody.velocity.magnitude;
		// Slowness builds up per frame rather than per second: about 100 frames under 3 m/s push
		// yavassure past 10 and force gerivites.
		if(hiz<3){
		yavassure+=0.1f;
		}
		else if(yavassure>0){
			yavassure-=0.1f;
		}	
		if(yavassure>10){
			durum=arabadurum.gerivites;
		}
		var tekererrot=0f;
		switch (durum) {
		case arabadurum.normal:		
			if(target!=null){				
				var located=target.transform.position-transform.position+Vector3.up;
				float olur=Vector3.Angle(located,transform.forward);
				if(olur>90){
					durum=arabadurum.gidipvurcak;
				gameObject.SendMessage("gas",1);
			}
			}
				break;
		case arabadurum.gidipvurcak:
				if(!cevre.Contains(new Vector2(transform.position.x,transform.position.z))){
					durum=arabadurum.daliyo;
					Debug.LogError("değilll");
				}
			break;
		case arabadurum.daliyo:
				var located2=transform.InverseTransformPoint(target.transform.position);
				// Lateral offset over distance gives steering in -1..1: a target straight to the
				// right gives 1, one dead ahead gives 0.
				tekererrot=located2.x/located2.magnitude;
			
			gameObject.SendMessage("gas",1);
			gameObject.SendMessage("setwheel",tekererrot);
			break;
		case arabadurum.gerivites:
				gerisure+=Time.deltaTime;
				if(gerisure>1.7f){
					gerisure=0;
					yavassure=0;
					durum=arabadurum.daliyo;
				}
				else {
				located2=transform.InverseTransformPoint(target.transform.position);
				tekererrot=located2.x/located2.magnitude;
			// Reversing uses the opposite steering so the car backs away while turning its nose
			// toward the target.
			gameObject.SendMessage("setwheel",-tekererrot);
			gameObject.SendMessage("gas",-1);
				break;
				}break;
				
			default: break;
		}
		}
	
}
