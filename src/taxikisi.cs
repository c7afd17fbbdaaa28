/*
 * When anything enters this object's trigger, it tells the taxi to go to its next point and
 * removes itself.
 */
using UnityEngine;

public class taxikisi : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other){
		Debug.Log ("geldii");
		FindObjectOfType<taxi> ().yenile ();
		Destroy (gameObject);
	}
}
