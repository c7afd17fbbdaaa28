/*
 * Renders the water's reflection: before a tile is drawn, a hidden camera is put at the mirror
 * image of the drawing camera across the water plane at the tile's height, rendered into a texture,
 * and that texture is given to the WaterBase material as _ReflectionTex.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(WaterBase))]
public class PlanarReflection : MonoBehaviour {
	public string reflectionSampler="_ReflectionTex";
	public int texturesize=512;
	Camera kamera;
	RenderTexture doku;
	WaterBase water;

	void Start(){
		water=GetComponent<WaterBase>();
	}

	public void WaterTileBeingRendered(Transform tile,Camera cam){
		if(!kamera){
			kamera=new GameObject("reflection camera").AddComponent<Camera>();
			kamera.enabled=false;
			doku=new RenderTexture(texturesize,texturesize,16);
			kamera.targetTexture=doku;
		}
		float h=tile.position.y;
		Vector3 p=cam.transform.position;
		Vector3 f=cam.transform.forward;
		Vector3 u=cam.transform.up;
		kamera.transform.position=new Vector3(p.x,2*h-p.y,p.z);
		kamera.transform.rotation=Quaternion.LookRotation(new Vector3(f.x,-f.y,f.z),new Vector3(u.x,-u.y,u.z));
		kamera.fieldOfView=cam.fieldOfView;
		kamera.Render();
		if(water && water.sharedMaterial)
			water.sharedMaterial.SetTexture(reflectionSampler,doku);
	}
}
