using UnityEngine;

public class wireframe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnPreRender(){
		GL.wireframe=true;
	}
	void OnPostRender(){
		GL.wireframe=false;
	}
}
