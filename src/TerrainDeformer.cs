/*
 * Makes craters in this object's mesh: DestroyTerrain lowers the vertices within radius of a
 * world point, the nearer the deeper, and recalculates the bounds.
 */
using UnityEngine;

public class TerrainDeformer : MonoBehaviour {
	public float depth=2;

	public void DestroyTerrain(Vector3 point,float radius){
		Mesh mesh=GetComponent<MeshFilter>().mesh;
		Vector3[] verts=mesh.vertices;
		for(int i=0;i<verts.Length;i++){
			float d=Vector3.Distance(transform.TransformPoint(verts[i]),point);
			if(d<radius)
				verts[i].y-=depth*(1-d/radius);
		}
		mesh.vertices=verts;
		mesh.RecalculateBounds();
	}
}
