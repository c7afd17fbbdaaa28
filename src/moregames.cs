/*
 * On click, opens the Android store's search for this publisher's apps through a market: URL.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class moregames : MonoBehaviour,IPointerClickHandler{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerClick (PointerEventData eventData){
		Application.OpenURL ("market://search?q=pub:\"Sample Studio\"");
	}
}
