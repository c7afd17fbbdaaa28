/*
 * Shows the name and description of the player's current weapon, scales fonts to screen width, and
 * loads the Menu scene on Escape.
 */
using UnityEngine;

public class DemoGui : MonoBehaviour {
	private WeaponController controller;
	private int index;
	public GUIText weapon;
	public GUIText description;
	public GUIText animText;

	void Start(){
		// Integer division: a width of 1280 gives 4, so fonts are 32, 20 and 16, and a width under
		// 320 gives 0.
		int pixelWidth = Screen.width / 320;
		controller = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponController>();
		
		animText.text = Strings.animNote;
		
		weapon.fontSize =  8 * pixelWidth;
		description.fontSize = 5 * pixelWidth;
		animText.fontSize = 4 * pixelWidth;
	}

	void Update () {
		index = controller.GetIndex();
	
		if(controller){
			weapon.text = controller.weapons[index].name;
			// Strings.weaponDesc needs an entry for every weapon index.
			description.text = Strings.weaponDesc[index];
		}
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Application.LoadLevel("Menu");
		}
	}
}
