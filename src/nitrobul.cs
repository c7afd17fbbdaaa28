/*
 * Nitro button: it finds the nitrokontrol under the Player and hides itself if there is none;
 * press and release call its down and up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class nitrobul : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

	nitrokontrol input;
	// Use this for initialization
	void Start () {
		input=GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<nitrokontrol>();
		if(input==null){
			gameObject.SetActive(false);
		}
	}
	
		public void OnPointerDown(PointerEventData eventData){
		input.down();
	}
	public void OnPointerUp(PointerEventData eventData){
		input.up();
	}
}
