/*
 * Turns a UI element into a hold button: a press rotates it to downangle and calls
 * handleinput.down with this object's name, and a release resets the rotation and calls up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class inputgelcek : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

	public int downangle;
	handleinput input;
	RectTransform rect;
	void Start () {
		input=transform.root.gameObject.GetComponent<handleinput>();
		rect=GetComponent<RectTransform>();
	}
	public void OnPointerDown(PointerEventData eventData){
		if (rect)
		rect.eulerAngles=new Vector3(0,0,downangle);
		input.down(gameObject.name);
	}
	public void OnPointerUp(PointerEventData eventData){
		if (rect)
			rect.eulerAngles=new Vector3(0,0,0);
		input.up(gameObject.name);
	}
}
