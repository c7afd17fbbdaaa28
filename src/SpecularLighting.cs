/*
 * Each frame, in the editor as well as in play, copies the forward direction of the assigned light
 * into the water material's _WorldLightDir. If the WaterBase reference is lost, it is fetched
 * again first.
 */
using UnityEngine;

[RequireComponent (typeof(WaterBase))]
[ExecuteInEditMode]
public class SpecularLighting : MonoBehaviour {
	public Transform specularLight;
	private WaterBase waterBase;
	
	public void Start () {
		waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));	
	}
	
	public void Update () {
		if (!waterBase)
			waterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));	
		
		if (specularLight && waterBase.sharedMaterial)
			waterBase.sharedMaterial.SetVector ("_WorldLightDir", specularLight.transform.forward);
	}
}
