/*
 * Packs the main textures of all child objects into one square atlas, rewrites each child's mesh
 * UVs to point at its tile, and gives every child one shared material so they can be drawn
 * together. Start collects the children and calls Combine. Combine asks GetTextureSize for the
 * grid side and copies each distinct texture into a grid cell recorded in a hashtable. It then
 * remaps UVs against that table. Children marked static are then merged into one mesh on this
 * object, and their own renderers are switched off.
 */
using UnityEngine;
using System.Collections;


public class CombineMeshesAndTextures    : MonoBehaviour
{
	//put 4 textures in here, eg: the grass ground texture, the concrete texture, the red carpet, whatever
	//these textures are combined into 1 and thus drawn at once.
	// You can more textures in here, but then the combined texture will be bigger
	//  The combined texture can only have a width and height that is equal to power of 2 and maximum of than  4096
        

	public GameObject[] objectsToCombine;
	public bool useMipMaps = true; //set this to false if the objects to combine are VERY close to the camera
	
	public TextureFormat textureFormat = TextureFormat.RGB24;
	//you can change this to DXT1. this saves more memory, but very ugly results

	// Use this for initialization
	void Start ()
	{
		//get all the objects to combine.
		objectsToCombine = new GameObject[transform.childCount]; 
		for (int i = 0 ; i < transform.childCount ; i++)
		{
			objectsToCombine[i] = transform.GetChild(i).gameObject;			
		}
		//all of these must use the SAME SHADER!
		//put 4 textures of the same size in the array
		Combine();

	}
	
	void Combine ()
	{
		//set up a hashtable to match textures to their tiling directions
		Hashtable textureTable = new Hashtable();
		//new add CombineTextures Variables
		int textureWidth;
		int textureNb;
		int textureSize;
		Texture2D combinedTexture;
		Material combinedMaterial;
		Texture2D textureTemp;

		
		if (objectsToCombine.Length > 1) //you dont have to have more than 1 texture to use this script
			                             //but it's also a useless effort
		{
			//create new Combined texture
			//you need 1 unique 2d texture an dall object
			textureWidth = objectsToCombine[0].renderer.material.mainTexture.width;
			
			// Grid side in tiles, not pixels: 3 distinct textures give 2, so the atlas is a 2 x 2
			// grid with one empty cell.
			textureNb = GetTextureSize(objectsToCombine);

			// Atlas edge in pixels. Every texture must be textureWidth square like the first
			// child's, because each is copied into a block of exactly that size; 256-pixel
			// textures on a 2 x 2 grid give 512.
			textureSize = textureNb * textureWidth;

			combinedTexture = new Texture2D(textureSize,textureSize,textureFormat,useMipMaps);

			//put all textures of objectsToCombine into combinedTexture

			for (int i= 0; i<objectsToCombine.Length;i++)
			{
				textureTemp = (Texture2D)objectsToCombine[i].renderer.material.mainTexture;
				//this way textures can be stacked in multiple x and y the position 
				//of each object is stocked in the x and y tiling for en easy read
				if (!textureTable.ContainsKey(textureTemp))
				{
					// The cell number is the count of textures placed so far, so each distinct
					// texture takes the next free cell and children sharing a texture reuse one
					// cell.
					int index = textureTable.Count;

					// Cells fill row by row from the bottom-left: with textureNb 2 and width 256,
					// index 3 goes to column 3%2=1, row 3/2=1, pixel origin (256,256).
					combinedTexture.SetPixels((index%textureNb)*textureWidth,(index/textureNb)*textureWidth,textureWidth,textureWidth, textureTemp.GetPixels());

					// Stores the cell column and row, which later become the UV offset.
					textureTable.Add(textureTemp, new Vector2((index%textureNb),(index/textureNb))); //stock index in the texture


				}
			}
			// Apply uploads the SetPixels writes to the GPU; without it the material would not
			// show the packed pixels.
			combinedTexture.Apply();

			//create material for combinedTexture
			combinedMaterial = new Material(objectsToCombine[0].renderer.material);
			
			//put combinedTexture into cominedMaterial
			combinedMaterial.mainTexture = combinedTexture;
			
			//asign combinedMaterial to each child of the CombineMeshesAndTextures gameobject, and set the
			//uv coordinates accordingly for each submesh
			for (int j = 0; j< objectsToCombine.Length; j++)
			{
				//set uvs for this child as if it would be a whole texture of 1 x 1 tiling
				Mesh thisMesh = objectsToCombine[j].GetComponent<MeshFilter>().mesh;
				Vector2[] uvs = new Vector2[thisMesh.uv.Length];
				
				//modify the uv coordinates to fit the shader
				if (textureTable.ContainsKey(objectsToCombine[j].renderer.material.mainTexture))
				{
					Vector2 offsetUV = (Vector2)textureTable[objectsToCombine[j].renderer.material.mainTexture];
					
					for (int u = 0; u < thisMesh.uv.Length; u++)
					{
						//moet voorzichtig houden voor multiplicatie! anders maskeer je uvs
						uvs[u] = thisMesh.uv[u]/textureNb;
						uvs[u].x += offsetUV.x /textureNb;
						uvs[u].y += offsetUV.y /textureNb;

						
					}
				}
				else
				{
					
				}
				
				//plug the modified uvs into the mesh
				thisMesh.uv = uvs;
			
				//assign combinedMaterial as the new material of this chiuld
				objectsToCombine[j].renderer.material = combinedMaterial;

			} //end of for loop to iterate objectsToCombine to set texture and uvs

			//get all the meshes and see if there are any static meshes, if so combine them
			int meshCounter =0;
			// Sized for every child; the static children fill it from the start and it is cut to their count.
			CombineInstance[] combine = new CombineInstance[objectsToCombine.Length];
			for (int j = 0; j < objectsToCombine.Length; j++)
			{
				//combine all the static meshes
                if (objectsToCombine[j].isStatic)
                {
					
					meshCounter++;
					combine[meshCounter-1].mesh = objectsToCombine[j].GetComponent<MeshFilter>().mesh;
					combine[meshCounter-1].transform = objectsToCombine[j].transform.localToWorldMatrix;
                }
			}

			// Merging happens only when at least two static children exist; a single static child
			// keeps its own renderer.
			if (meshCounter >1)
			{
				MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
				MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
				meshFilter.mesh = new Mesh();
				System.Array.Resize(ref combine, meshCounter);
				// Each entry's vertices are transformed by its localToWorldMatrix before being
				// merged into the new mesh.
				meshFilter.mesh.CombineMeshes(combine);
				
				//attach it to the gameObject as a mesh protocol
				meshRenderer.material = combinedMaterial;
				
				//turn off the mesh renderer and mesh filter of all the other objects in Store
				for (int j = 0; j < objectsToCombine.Length; j++)
				{
					if (objectsToCombine[j].isStatic)
					{
						// The static children stop rendering themselves, so the merged mesh is not
						// drawn on top of them.
						objectsToCombine[j].GetComponent<MeshFilter>().mesh = null;
						objectsToCombine[j].renderer.material = null;
						objectsToCombine[j].renderer.enabled=false;
					}
				}
			}
			// Releases assets that nothing references any more.
			Resources.UnloadUnusedAssets();
		} // end of if objectsToCombine.Length>1
	}




/// <summary>
/// Counts distinct main textures by reference and returns the smallest power-of-two grid side whose
/// square holds them: 1 for one, 2 for up to 4, 4 for up to 16, 8 for up to 64, otherwise 0.
/// </summary>
private int GetTextureSize(GameObject[] objects)
{
	ArrayList list = new ArrayList();
		
	//get all the texture combinations
	for (int j = 0; j < objects.Length; j++)
	{
		if (!list.Contains(objects[j].renderer.material.mainTexture))
		{
			list.Add(objects[j].renderer.material.mainTexture);

		}

	}

	if (list.Count ==1)
	{
		return 1;
	}
	if (list.Count < 5)
	{
		return 2;
	}
	if (list.Count <17)
	{
		return 4;
	}
	if (list.Count<65)
	{
		return 8;
	}
	return 0;
}
}
