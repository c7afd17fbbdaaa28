/*
 * Counts collisions on this object, treating hits less than 0.35 s apart as one, and invokes
 * onenter on every contact.
 */
using UnityEngine;
using System;

public class crashcounter : MonoBehaviour {
	public int carpma=0;
	float lcarp;
	public Action onenter;
	// Use this for initialization
	void Start () {
		lcarp=Time.time;
	}
	
	void OnCollisionEnter(Collision col){
		if(Time.time-lcarp>0.35f){
			carpma++;
			lcarp=Time.time;
		}
		if(onenter!=null) onenter();
	}
}
