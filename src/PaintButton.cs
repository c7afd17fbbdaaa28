/*
 * Clicking this UI image paints every CarPaint in the scene with the image's own color.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class PaintButton : MonoBehaviour,IPointerClickHandler {

	// Use this for initialization
	void Start () {
	
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		CarPaint[] paints = FindObjectsOfType<CarPaint> ();
		foreach(CarPaint paint in paints)
		paint.SetColor (GetComponent<UnityEngine.UI.Image> ().color);
	}
}
