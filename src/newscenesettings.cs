/*
 * Holds a string-keyed settings dictionary that is passed between scenes. Start makes the newest
 * instance the one GetPref returns, destroying the previous instance's whole GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class newscenesettings : MonoBehaviour {
	static newscenesettings instance;
	public Dictionary<string,object> settings=new Dictionary<string, object>();
	void Start () {
		if (instance!=null && instance!=this){
			Destroy(instance.gameObject);
		}
		instance=this;
	}
	public void set(string key,object val){
		if(settings.ContainsKey(key)){
			settings[key]=val;
		}
		else {
			settings.Add(key,val);
		}
	}
	public static newscenesettings GetPref(){
		return instance;
	}
}
