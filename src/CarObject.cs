/*
 * Marks a car as owned and sells it: ownership is kept in PlayerPrefs under the name field, and
 * Buy pays with Money.
 */
using UnityEngine;

public class CarObject : MonoBehaviour {
	public int price;
	public bool bought {
		get{return PlayerPrefs.GetInt (name, 0)==1;}
		set{
			PlayerPrefs.SetInt(name,value?1:0);
			PlayerPrefs.Save();
		}
	}
	public string name;
	public GameObject ark;
	void Start () {
	
	}

	public bool Buy(){
		if (bought)
			return true;
		if (Money.GetMoney () >= price) {
			Money.RemMoney(price);
			bought=true;
			return true;
		}
		return false;
	}
}
