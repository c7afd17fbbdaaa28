/*
 * At Start, gives the ScrollRect a large downward velocity so its content settles at the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarStartTop : MonoBehaviour {
	ScrollRect bar;

	// Use this for initialization
	public void Start () {

		bar = GetComponent<ScrollRect>();
		bar.velocity = new Vector2(0,-10000f);
	}
}
