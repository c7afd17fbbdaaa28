/*
 * Dents vehicle meshes after impacts: each collision contact becomes a clamped force at a world
 * point, and every vertex within destroyRange of that point gets a random offset. meshes falls
 * back to this object's own MeshFilter, and can adds up the relative impact speed of each contact.
 */
using UnityEngine;

public class carDamage : MonoBehaviour {   
  public float maxDamage = 1f;
  public float maxCollPower = 30;
  public float destroyRange = 0.6f;
  public float dirManipulator = 0f;
  public MeshFilter[] meshes;
  public MeshCollider collider;
	private float sqrDestRange;
	public float can;
	public float Defense = 2000f;
	
    public void Start()
    {
      // The squared range lets the vertex distance test skip a square root.
      sqrDestRange = destroyRange * destroyRange;
      if (meshes.Length == 0)
      {
        meshes = new[] { GetComponent<MeshFilter>() };
        collider = GetComponent<MeshCollider>();
      }
    }

	
	public void OnCollisionEnterxx(Collision coll)
    {
	
	
      if (coll.contacts.Length > 0) 
	  {
	  
		for(int i=0;i<coll.contacts.Length;i++){
		  Vector3 contactPoint = coll.contacts[i].point;
		  Vector3 colRelVelo = coll.relativeVelocity;
		  can += coll.relativeVelocity.magnitude;
		  Vector3 vecToOrgin = transform.position - contactPoint;
		   
		 
		  // Impact speed times the cosine between the contact normal and the direction to this
		  // object's centre; with speed 15 straight at the centre and maxCollPower 30, the force
		  // is 15/30 = 0.5.
		  float forcePerScale = colRelVelo.magnitude * Vector3.Dot(coll.contacts[i].normal, vecToOrgin.normalized);
		  
		  OnMeshForce(contactPoint, Mathf.Clamp01(forcePerScale/maxCollPower));
		}
        
      }
    }
   
   
    public void OnMeshForce(Vector4 originPosAndForce)
    {
      Vector3 originPos = new Vector3(originPosAndForce.x,originPosAndForce.y,originPosAndForce.z);
      OnMeshForce(originPos, originPosAndForce.w);
    }
   
   
    public void OnMeshForce(Vector3 originPos, float force)
    {
        force = Mathf.Clamp01(force);
 
      for (var meshI = 0; meshI < meshes.Length; meshI ++)
      {
        var verts = meshes[meshI].mesh.vertices;
        for (var i = 0; i < verts.Length; i ++)
        {
          // Calculate vertex position in world space
          Vector3 localVert = Vector3.Scale(verts[i], transform.localScale);
          // Each vertex is scaled by this object's localScale, rotated by the mesh's rotation and
          // placed at the mesh's position to get its world point.
          Vector3 vertPos = meshes[meshI].transform.position + (meshes[meshI].transform.rotation * localVert);
 
          Vector3 vertexToForce = vertPos - originPos;
          Vector3 centreDir = transform.position - vertPos;
          centreDir.y = 0;
 
          if (vertexToForce.sqrMagnitude < sqrDestRange)
          {
            // The factor is 0 at the impact point and nears 1 at the edge; with range 0.6, a
            // vertex 0.3 away gives 0.09/0.36 = 0.25.
            float vertRangeFactor = Mathf.Clamp01((vertexToForce.sqrMagnitude / sqrDestRange));
            float fullDamage = force * (1 - vertRangeFactor) * maxDamage;
            Vector3 dir = Vector3.Slerp(vertexToForce, centreDir, dirManipulator).normalized * fullDamage;
			
			// Every vertex in range moves by a random vector of length 0.3 in mesh space.
			verts[i] += Random.onUnitSphere*0.3f;
          }
        }
 
        // The edited vertices are written back and the bounds recomputed so culling follows the
        // new shape.
        meshes[meshI].mesh.vertices = verts;
        meshes[meshI].mesh.RecalculateBounds();
      }
    }
}
