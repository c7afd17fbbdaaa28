/*
 * Passes each render of this water tile on to the PlanarReflection and WaterBase that control it,
 * together with the camera about to draw it. Both references are found once at Start, and either
 * one may be null, in which case its call is skipped.
 */
using UnityEngine;

/*
USAGE
================================================================================
To use just add this script to any object. Make sure that a PlanarReflection
script is either in the same object or in it's parent.
================================================================================
*/

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
	public WaterBase waterBase;
	
	public void Start () {
		AcquireComponents ();
	}
	
	void AcquireComponents () {
		// A reference set in the inspector is kept. When the object has a parent, only the parent
		// is searched and this object is not.
		if (!reflection) {
			if (transform.parent) {
				reflection = transform.parent.GetComponent<PlanarReflection>();
			}
			else {
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
		
		if (!waterBase) {
			if (transform.parent) {
				waterBase = transform.parent.GetComponent<WaterBase>();
			}
			else {
				waterBase = transform.GetComponent<WaterBase>();
			}
		}	
	}
	
	/// <summary>
	/// Unity calls this once for each camera that will draw the tile, and Camera.current is that
	/// camera.
	/// </summary>
	public void OnWillRenderObject () {
		if (reflection) {
			reflection.WaterTileBeingRendered (transform, Camera.current);
		}
		if (waterBase) {
			waterBase.WaterTileBeingRendered (transform, Camera.current);
		}
	}
}
