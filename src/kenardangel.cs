/*
 * Places a UI element off screen on the right or left, then eases it back toward the position it
 * had at start.
 */
using UnityEngine;

public class kenardangel : MonoBehaviour {

	private Vector3 currentpos;
	private RectTransform	pos;
	public bool sağdanmı;

	// Use this for initialization
	void Start () {

		pos = GetComponent<RectTransform>();
		// This is saved before the move below, so it holds the position the element returns to.
		currentpos = pos.position;
				
		if (sağdanmı)
		{
			pos.position = new Vector3(Screen.width + 150,pos.position.y,pos.position.z);
		}
		else
		{
			pos.position = new Vector3(-300,pos.position.y,pos.position.z);
		}
	}
	
	void Update()
	{
		// Each frame covers a share of the remaining distance, so the motion slows as it nears the
		// target.
		pos.position = Vector3.Lerp(pos.position,currentpos,Time.deltaTime*2);
		
	}
}
