/*
 * At Start, makes the child Button ask the scene's handleinput to load the level named in level.
 */
using UnityEngine;
using UnityEngine.UI;

public class addonclick : MonoBehaviour {
	public string level;
	// Use this for initialization
	void Start () {
		gameObject.GetComponentInChildren<Button>().onClick.AddListener(()=>{FindObjectOfType<handleinput>().loadlevel(level);});
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
