/*
 * After each scene load it jumps to the object named togo, or destroys itself in scene 0.
 */
using UnityEngine;

public class GoOnStart : MonoBehaviour {
	public string togo;
	void OnLevelWasLoaded(int level) {
		if (level == 0) {
			Destroy(gameObject);
			return;
		}
		if(GameObject.Find(togo))
		transform.position=GameObject.Find (togo).transform.position;
	}

	void Update () {
	
	}
}
