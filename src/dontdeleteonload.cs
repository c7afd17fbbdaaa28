/*
 * Marks this object in Awake so it survives scene loads.
 */
using UnityEngine;

public class dontdeleteonload : MonoBehaviour {
	public void Awake () {
        DontDestroyOnLoad(gameObject);
	}
}
