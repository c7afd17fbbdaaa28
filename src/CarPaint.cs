/*
 * Recolors the first material of this object's mesh when SetColor is called.
 */
using UnityEngine;

public class CarPaint : MonoBehaviour {

	private Material mat;
	// Use this for initialization
	void Start () {
		mat = GetComponent<MeshRenderer> ().materials [0];
	}
	
	public void SetColor (Color c) {
		mat.color = c;
	}
}
