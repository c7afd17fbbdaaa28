/*
 * Ends a parking attempt once every wheel of the touching vehicle is inside this box and the
 * vehicle's speed along its facing is under 0.5; it then swaps UI objects, greys out stars and
 * saves progress to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class checkpark : MonoBehaviour {
	
	private BoxCollider bc;
	
	// Use this for initialization
	void Start () {
		bc = GetComponent<BoxCollider>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){}
	
	void OnTriggerStay(Collider other){
		
		// One wheel outside the box ends the check for this physics step, and a vehicle with no
		// WheelColliders passes this test.
		foreach(WheelCollider wheel in other.transform.root.GetComponentsInChildren<WheelCollider>()){
			if(!bc.bounds.Contains(wheel.transform.position))return;
		}
		
		if(other.transform.root.rigidbody && Mathf.Abs(Vector3.Dot(other.transform.root.rigidbody.velocity,other.transform.root.forward)) < 0.5f){
			handleinput input = FindObjectOfType<handleinput>();
			
			input.getactivable(11).SetActive(false);
			input.getactivable(13).SetActive(true);
			
			// Integer division: carpma 0–2 gives 3, 3–5 gives 2 and 9 gives 0.
			int yildiz = 3-FindObjectOfType<crashcounter>().carpma/3;
			int dd = 0;
			
			foreach(Image g in input.getactivable(17).GetComponentsInChildren<Image>()){
				
				// Images with an index above yildiz turn gray, so yildiz 2 keeps indices 0–2
				// coloured.
				if(dd > yildiz){
					g.color = Color.gray;
				}
				
				dd++;
			}
			
			PlayerPrefs.SetInt("b" + (int.Parse(input.level)+1).ToString(),1);
			PlayerPrefs.SetInt("s" + input.level,yildiz);
			input.up("gas");
			input.up("brake");
			
			
			
		}
		
		
	}
}
