using UnityEngine;

public class WeaponController : MonoBehaviour 
{
	public GameObject[] weapons; 
	int index; 
	
	Camera cam; 
	
	float camFOV = 60; 

	void Start () 
	{
		index = 0; 
		cam = Camera.main;
		camFOV = cam.fieldOfView; 
	}

	void Update () 
	{
		if (Input.GetAxis("Mouse ScrollWheel") < 0) 
		{
			index = (index + 1) % weapons.Length; 
			activation (index); //Activate the weapon, basically disable the rest
			cam.fieldOfView = camFOV; //returns the view x to normal (used when scope switches weapons)
		} 
		if (Input.GetAxis("Mouse ScrollWheel") > 0) 
		{
			if (index != 0) 
			{
				index = (index - 1) % weapons.Length; 
			} 
			else 
			{
                index = weapons.Length - 1;
			}
			
			activation (index); 
			cam.fieldOfView = camFOV; 
		}
	}

	void activation (int pos)
	{
		for (int k = 0; k < weapons.Length; k++) 
		{
			if (k != pos) 
			{
				weapons[k].SetActive(false); 
			} 
			else 
			{
				weapons[k].SetActive(true); 
			}
		}
	}

	public int GetIndex() //dude returns index
	{
		return index; 
	}
}
