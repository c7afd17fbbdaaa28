/*
 * On click, hides the nearest activable above this object and shows the activable under the same
 * root whose type equals tomake. If that panel has a camera, the main camera's carmgec target is
 * pointed at it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SetActivableOnDown : MonoBehaviour,IPointerClickHandler{
	public int tomake;
	public void OnPointerClick (PointerEventData eventData){
		transform.GetComponentInParent <activable>().gameObject.SetActive (false);
		getactivable ((byte)tomake).SetActive (true);
		if (getactivable ((byte)tomake).GetComponent<activable> ().cam) {
			Camera.main.GetComponent<carmgec>().target=getactivable ((byte)tomake).GetComponent<activable> ().cam.transform;		
		}
	}

	/// <summary>
	/// Inactive objects are searched too. The first match is returned, or null if no activable has
	/// that type.
	/// </summary>
	public GameObject getactivable(byte type){
		foreach (activable ac in transform.root.GetComponentsInChildren<activable>(true))
			if(ac.type==type) return ac.gameObject;
				return null;
	}
}
