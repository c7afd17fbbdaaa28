/*
 * On click, passes its key and value to the set method of the scene's newscenesettings object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class CreateSettingOnDown : MonoBehaviour,IPointerClickHandler {
	public string key;
	public string value;
	public void OnPointerClick(PointerEventData eventData)
	{
		FindObjectOfType<newscenesettings> ().set (key, value);

	}
}
