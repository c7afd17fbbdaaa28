using UnityEngine;

public class gecincesil : MonoBehaviour {

	public Transform target;
	public int max = 300;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Vector3.Distance(transform.position,target.position) > max)
		{
			Destroy(gameObject);
		}

	}
}
