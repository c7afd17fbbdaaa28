/*
 * On click, opens the store page for the package id held in packagename.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class openplay : MonoBehaviour,IPointerClickHandler{

	public string packagename=string.Empty;

	public void OnPointerClick (PointerEventData eventData){
		Application.OpenURL ("market://details?id="+packagename);
	}

}
