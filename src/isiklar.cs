/*
 * Switches all child lights on or off together and keeps the last requested state in isactive.
 */
using UnityEngine;

public class isiklar : MonoBehaviour {
	
	
	private Light[] lights;
	public bool isactive=false;
	
	// Use this for initialization
	void Start () {
		lights = GetComponentsInChildren<Light>();
	}
	
	public void setactive(bool val){
		// setactive may run before Start, so the lights are looked up here if needed.
		if(lights==null)lights = GetComponentsInChildren<Light>();
		foreach(Light g in lights){
			g.enabled = val;
		}
		isactive = val;
	}
	 
	// Update is called once per frame
	void Update () {
	
	}
}
