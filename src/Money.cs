/*
 * Holds a money balance shown as "$" text, and the static methods act on the last started
 * instance. A preload instance loads the saved total, and Save writes it back. Otherwise the
 * instance holds only new earnings, which Save adds to the stored total and then clears.
 */
using UnityEngine;

public class Money : MonoBehaviour {
	private static Money instance;
	public int money;
	private UnityEngine.UI.Text text;
	public bool preload;
	void Start () {
		if (instance != null) {Debug.LogError("birden fazla para prefabı var.");}
		text = GetComponent<UnityEngine.UI.Text>();
		if (preload) {
			money = PlayerPrefs.GetInt ("money", 0);
			RefreshMoney ();
		}
		instance = this;
	}

	void Update () {
	
	}
	public static void Save()
	{
		if (instance) {
			if(instance.preload)
			{
				PlayerPrefs.SetInt ("money", instance.money);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt("money",0)+instance.money);
				PlayerPrefs.Save();
				instance.money=0;
			}
		}
	}
	public void RefreshMoney()
	{
		if(text)
		text.text = "$" + money;
	}
	public static void AddMoney(int mon){
		if (instance) {
			instance.money+=mon;
			instance.RefreshMoney();
		}
	}
	/// <summary>
	/// Spending saves at once, so purchases persist right away.
	/// </summary>
	public static void RemMoney(int mon){
		if (instance) {
			instance.money-=mon;
			instance.RefreshMoney();
			Save();
		}
	}
	/// <summary>
	/// With no instance, returns the stored total.
	/// </summary>
	public static int GetMoney(){
		if (instance) {
			return instance.money;
		}
		else
			return PlayerPrefs.GetInt("money",0);
	}
}
