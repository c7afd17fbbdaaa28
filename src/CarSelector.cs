/*
 * Browses the car prefabs in a showroom. next and back step a wrapping index, and change swaps the
 * shown car for a fresh copy at the starting car's spot and sets the Buy or Select label.
 * onbackbutton tries to buy the shown car and falls back to the first car if it can't afford it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelector : MonoBehaviour {
	public CarObject[] cars;
	private int index=0;
	private CarObject current;
	private Vector3 carpos;
	private Quaternion rot;
	public Text carcost;
	public Text backtext;
	// Use this for initialization
	void Start () {
		current = GameObject.FindGameObjectWithTag ("Player").GetComponent<CarObject> ();
		carpos = current.transform.position;
		rot = current.transform.rotation;
		// The first car always counts as owned.
		cars [0].bought = true;
	}
	public void next(){
		index++;
		if (index >= cars.Length)
			index = 0;
		change ();
	}
	public void back(){
		index--;
		if (index < 0)
			index = cars.Length - 1;
		change ();
	}
	public void onbackbutton(){
		if (!current.Buy ()) {
			index=0;
			change();
		}
	}
	public void change(){
		Destroy(current.gameObject);
		current = Instantiate (cars[index], carpos, rot) as CarObject;
		current.gameObject.tag="Player";
		if (current.bought) {
			backtext.text="Select";
			carcost.gameObject.SetActive(false);
		}
		else if(carcost)
		{

			backtext.text="Buy";
			carcost.gameObject.SetActive(true);
			carcost.text="$"+current.price;
		}
	}
}
