/*
 * Turns a UI image into a steering wheel. Dragging rotates it by the change in pointer angle
 * around its starting screen position, with the total clamped to ±maxRot, and sends setwheel as
 * -wheelrot/maxRot to the car. After the drag ends, Update eases the wheel back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class yeniwheel : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler {

	RectTransform recti;
	Vector2 normalekranpos;
	handleinput input;
	CanvasScaler c;
	// Use this for initialization
		public float maxRot=400;
	void Start () {
		input=transform.root.gameObject.GetComponent<handleinput>();
		recti=gameObject.GetComponent<RectTransform>();
		normalekranpos=recti.position;
	}
	bool dokundumu=false;
	Vector2 ldown;
	float deltarot;float wheelrot;
	// Update is called once per frame
	void Update () {
		if(!dokundumu){
		var olur=wheelrot;
		// Eases back at rate deltaTime*5; setwheel is sent only while the value is still changing.
		wheelrot=Mathf.Lerp(wheelrot,0,Time.deltaTime*5);
		if(olur!=wheelrot){
			recti.eulerAngles=new Vector3(0,0,wheelrot);
			input.gidecek.SendMessage("setwheel",-wheelrot/maxRot);
		}
		}
	}
	public void OnBeginDrag(PointerEventData eventData){
		dokundumu=true;
		deltarot=Mathf.Atan2(eventData.position.y-normalekranpos.y,eventData.position.x-normalekranpos.x)*Mathf.Rad2Deg;
		ldown=eventData.position;
	}
	public void OnDrag(PointerEventData eventData){	
		dokundumu=true;	
		var olur=Mathf.Atan2(eventData.position.y-normalekranpos.y,eventData.position.x-normalekranpos.x)*Mathf.Rad2Deg;
		// Steps of 150° or more are ignored, which skips the jump when atan2 wraps: moving from
		// 170° to -170° gives -340 and is dropped.
		if(Mathf.Abs(olur-deltarot)<150){
		wheelrot+=(olur-deltarot);
		}
		if(wheelrot>maxRot){
			wheelrot=maxRot;
		}
		else if (wheelrot<-maxRot){
			wheelrot=-maxRot;
		}
		deltarot=Mathf.Atan2(eventData.position.y-normalekranpos.y,eventData.position.x-normalekranpos.x)*Mathf.Rad2Deg;
		transform.eulerAngles=new Vector3(0,0,wheelrot);
		ldown=eventData.position;
		// With maxRot 400, a wheel turned to 200 sends -0.5.
		input.gidecek.SendMessage("setwheel",-wheelrot/maxRot);
	}
	public void OnEndDrag(PointerEventData eventData){
		dokundumu=false;
	}
}
