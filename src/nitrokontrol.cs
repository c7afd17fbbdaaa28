using UnityEngine;

public class nitrokontrol : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void down(){
		foreach(Transform t in transform){
			t.gameObject.SetActive(true);
			t.audio.Play();
		}
	}
	public void up(){
		foreach(Transform t in transform){
			t.gameObject.SetActive(false);
		}
	}
}
