/*
 * Pulses this Image's alpha between 0 and 1 as (sin(3t)+1)/2, about one cycle every 2.1 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class alphasilici : MonoBehaviour {

	Image im;
	// Use this for initialization
	void Start () {
		im=GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		Color c=im.color;
		c.a=(Mathf.Sin (Time.time*3)+1)/2;
		im.color=c;
	}
}
