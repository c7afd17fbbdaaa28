using UnityEngine;

public class otopathgit : MonoBehaviour {

	// Use this for initialization
	Transform pathlar;
	int sirasi;
	int maxpath;
	int s;
	void Start () {
		pathlar=GameObject.Find("pathlar").transform;
		maxpath=pathlar.childCount;
	}
	
	// Update is called once per frame
	void Update () {
		
		gameObject.SendMessage("gas",1);
		
	}
}
