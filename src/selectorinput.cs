/*
 * loadlevel registers a click listener on this Button that calls acc with an empty string and 1;
 * each call adds another listener.
 */
using UnityEngine;
using UnityEngine.UI;


public class selectorinput : MonoBehaviour {

	public selectorinput(){}

	void acc(string s,int ff){
		
	}

	public void loadlevel(){
		Button a = GetComponent<Button>();
		a.onClick.AddListener(delegate {
			acc(string.Empty,1);
		});
	}
}								
