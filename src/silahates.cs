/*
 * Makes a UI element act as a fire button: pressing sets the Weapon's mousedown and mousemi flags,
 * and releasing clears both and sets mouseup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class silahates : MonoBehaviour,IEventSystemHandler,IPointerDownHandler,IPointerUpHandler {
	
	public Weapon silah;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 public void OnPointerDown(PointerEventData eventData){
	    silah.mousedown = silah.mousemi = true;
	 }
	 
	 public void OnPointerUp(PointerEventData eventData){
	    silah.mousedown = silah.mousemi = false;
		silah.mouseup = true;
	 }
	 
}
