/*
 * Starts a level load in four variants that share one sequence: mark the Player with
 * dontdeleteonload, fetch the settings object from parkinginput.bolumayarlari, write the "level"
 * key and sometimes "accel", mark the settings object too, then place the loading prefab on the
 * Canvas and set the scene it will load. The instance overloads load the scene in this.level,
 * while the static overloads store the level name only and always load scene 1, where handleinput
 * reads "level" back and builds the map.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadparklevel : MonoBehaviour {
	public int level=1;
	public void load(){
		GameObject canim=GameObject.FindGameObjectWithTag("Player");
		canim.AddComponent<dontdeleteonload>();
		GameObject bolumayar=parkinginput.bolumayarlari();
		newscenesettings settings=bolumayar.GetComponent<newscenesettings>();
		// Adds the key or overwrites it, because Dictionary.Add throws on a key that already
		// exists.
		if(!settings.settings.ContainsKey("level")){
			// The child Text's label is assigned to a new setmaponnew.level, and that same string
			// is stored as "level".
			settings.settings.Add("level",bolumayar.AddComponent<setmaponnew>().level=this.GetComponentInChildren<Text>().text);
		}
		else {
		settings.settings["level"]=bolumayar.AddComponent<setmaponnew>().level=this.GetComponentInChildren<Text>().text;
		}
		bolumayar.AddComponent<dontdeleteonload>();
		GameObject canim2=Instantiate(Resources.Load("loading") as GameObject) as GameObject;
		// The loading prefab goes under the first Canvas found and is centred by zeroing its local
		// position.
		canim2.transform.parent=GameObject.FindObjectOfType<Canvas>().transform;
		canim2.GetComponent<RectTransform>().localPosition=Vector3.zero;
		canim2.GetComponent<loadlevelnextframe>().level=level;
	}
	public void load(int accel){
		GameObject canim=GameObject.FindGameObjectWithTag("Player");
		canim.AddComponent<dontdeleteonload>();
		GameObject bolumayar=parkinginput.bolumayarlari();
		newscenesettings settings=bolumayar.GetComponent<newscenesettings>();
		if(!settings.settings.ContainsKey("level")){
			// The number is stored as a string because handleinput casts "level" to string.
			settings.settings.Add("level",level.ToString());
		}
		else {
		settings.settings["level"]=level.ToString();
		}
		settings.set("accel",accel.ToString());
		bolumayar.AddComponent<dontdeleteonload>();
		GameObject canim2=Instantiate(Resources.Load("loading") as GameObject) as GameObject;
		canim2.transform.parent=GameObject.FindObjectOfType<Canvas>().transform;
		canim2.GetComponent<RectTransform>().localPosition=Vector3.zero;
		canim2.GetComponent<loadlevelnextframe>().level=level;
	}
	public static void load(string level){
		GameObject canim=GameObject.FindGameObjectWithTag("Player");
		canim.AddComponent<dontdeleteonload>();
		GameObject bolumayar=parkinginput.bolumayarlari();
		newscenesettings settings=bolumayar.GetComponent<newscenesettings>();
		if(!settings.settings.ContainsKey("level")){
			settings.settings.Add("level",level);
		}
		else {
		settings.settings["level"]=level;
		}
		bolumayar.AddComponent<dontdeleteonload>();
		GameObject canim2=Instantiate(Resources.Load("loading") as GameObject) as GameObject;
		canim2.transform.parent=GameObject.FindObjectOfType<Canvas>().transform;
		canim2.GetComponent<RectTransform>().localPosition=Vector3.zero;
		// Scene 1 is loaded whatever the level string is; the string only travels in the settings.
		canim2.GetComponent<loadlevelnextframe>().level=1;
	}
	public static void load(string level,int accel){
		GameObject canim=GameObject.FindGameObjectWithTag("Player");
		canim.AddComponent<dontdeleteonload>();
		GameObject bolumayar=parkinginput.bolumayarlari();
		newscenesettings settings=bolumayar.GetComponent<newscenesettings>();
		if(!settings.settings.ContainsKey("level")){
			settings.settings.Add("level",level);
		}
		else {
		settings.settings["level"]=level;
		}
		settings.set("accel",accel.ToString());
		bolumayar.AddComponent<dontdeleteonload>();
		GameObject canim2=Instantiate(Resources.Load("loading") as GameObject) as GameObject;
		canim2.transform.parent=GameObject.FindObjectOfType<Canvas>().transform;
		canim2.GetComponent<RectTransform>().localPosition=Vector3.zero;
		canim2.GetComponent<loadlevelnextframe>().level=1;
	}
}
