/*
 * Menu handlers: basildi hides this object, moves the ycam camera to this object's position and
 * rotation and enables it, then swaps the play panel for the ingame panel. The other handlers open
 * store pages or quit.
 */
using UnityEngine;

public class playswitch : MonoBehaviour {

	public Camera ycam;
	public GameObject play;
	public GameObject ingame;

	public playswitch(){	
	}

	public void basildi(){
		gameObject.SetActive(false);
		ycam.transform.position=transform.position;
		ycam.transform.rotation=transform.rotation;
		ycam.gameObject.SetActive(true);
		play.SetActive(false);
		ingame.SetActive(true);
	}
	public void loadlevel(string s){
		
	}
	public void ratever(){
		Application.OpenURL ("market://details?id=com.example.pickup4x4secrethillSimulator3d");
	}
	public void moregames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void exit(){
		Application.Quit();
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
