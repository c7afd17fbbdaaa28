using UnityEngine;

public class followtargetx : MonoBehaviour
{
	public GameObject target;
	Vector3 opos;
	
	// Use this for initialization
	void Start ()
	{
		opos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		opos.x=target.transform.position.x;
		
		transform.position=opos;
	}
}
