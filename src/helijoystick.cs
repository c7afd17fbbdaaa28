/*
 * Turns dragging a UI handle into helicopter controls. Each drag moves the handle by the pointer's
 * movement, keeps it within 100 pixels of its start, and sends the offset to the helicopterinput
 * found at Start. With yukarıasagi set it moves only up and down and sets throttle; otherwise both
 * axes set tilt. Letting go recentres the handle and zeroes tilt unless resetyok is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class helijoystick : MonoBehaviour,IEventSystemHandler,IBeginDragHandler,IDragHandler,IEndDragHandler{
		
	private RectTransform recti;
	private Vector2 normalekranpos;
	private helicopterinput input;
	public bool yukarıasagi=false;
	public bool resetyok = false;
	
    void Start(){   
		recti = gameObject.GetComponent<RectTransform>();  
		normalekranpos = recti.position;
		posu = recti.position;
		input = FindObjectOfType<helicopterinput>();
	}
	
    void Update(){}
	
	private Vector2 ldown;
	private float deltarot;
	private Vector3 posu;
	
	
	public void OnBeginDrag (PointerEventData eventData){
		ldown = eventData.position;
	}
	
    public void OnDrag(PointerEventData eventData){
		
		// The pointer's movement since the last event is used, so ldown must be updated after
		// every move.
		posu.y += ( eventData.position.y - ldown.y  );
		posu.y = Mathf.Min(normalekranpos.y+100,posu.y);
		posu.y = Mathf.Max(normalekranpos.y-100,posu.y);
		
		if(!yukarıasagi){
			posu.x += ( eventData.position.x - ldown.x  );
			posu.x = Mathf.Min(normalekranpos.x+100,posu.x);
			posu.x = Mathf.Max(normalekranpos.x-100,posu.x);
		}
			
		recti.position = posu;
		ldown = eventData.position;
		
		if(yukarıasagi){
			// A handle 100 pixels above centre gives throttle 4, and 100 below gives -4.
			input.setgaz(((posu.y-normalekranpos.y)/25));
		}else{
			// An x offset of 30 gives ileri -1, and a y offset of 15 gives sağ -1.
			input.setsağsol(((posu.x-normalekranpos.x)/-30),((posu.y-normalekranpos.y)/-15));
		}
		
		
	}
	
	public void OnEndDrag(PointerEventData eventData){
		if(resetyok)return;
		posu = normalekranpos;
		// Only tilt is reset here; throttle keeps its last value.
		input.setsağsol(0,0);
		recti.position = posu;
	}
}
