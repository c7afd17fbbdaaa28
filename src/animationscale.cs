/*
 * At Start, slows this object's Animator to one twentieth of normal speed.
 */
using UnityEngine;

public class animationscale : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<Animator>().speed=0.05f;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
