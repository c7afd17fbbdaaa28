/*
 * Holds the water's one material and has every water tile drawn with it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterBase : MonoBehaviour {
	public Material sharedMaterial;

	public void WaterTileBeingRendered(Transform tile,Camera cam){
		if(sharedMaterial && tile.renderer)
			tile.renderer.sharedMaterial=sharedMaterial;
	}
}
