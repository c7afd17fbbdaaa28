/*
 * Links the on-screen UI to the car held in gidecek. Start finds the car and the bolumayarlari
 * settings, releases the pedals, shows the control panel that matches the "accel" setting, builds
 * the map for the stored "level" and attaches a fresh crashcounter whose callback swaps result
 * panels. Button handlers then forward pedal presses as gas, brake and handbrake messages, pause,
 * reset or repair the car, and start scene loads either through the loading prefab or through
 * loadparklevel. UI panels are located by their activable type number through getactivable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.EventSystems;


public class handleinput : MonoBehaviour {
	public GameObject gidecek;
	newscenesettings settings;
	public string packagename;
	public string level="1";
	GameObject gpause;
		// Use this for initialization
	void Start () {
		if(!gidecek)
		gidecek=GameObject.FindGameObjectWithTag("Player");
		// Without the bolumayarlari object Start stops here, so settings stays null and the pedals
		// are not reset.
		if(GameObject.Find("bolumayarlari")==null) return;
		settings=GameObject.Find("bolumayarlari").GetComponent<newscenesettings>();
		if(gidecek==null) return;
		if(gidecek.GetComponent("setcarinput")==null)
			gidecek.AddComponent("setcarinput");
		// Sending 0 for gas and brake starts the car with both pedals released.
		up("gas");
		up("brake");
		if(settings!=null && Application.loadedLevel!=0){
		// An "accel" value of "0" hides activable 6 and keeps 5; any other or missing value hides
		// 5. Whether 5 is visible is read back later to choose accel 0 or 1 when a level is
		// reloaded.
		if(settings.settings.ContainsKey("accel") && (string)settings.settings["accel"]=="0"){
			getactivable(6).SetActive(false);
		}
		else{
			getactivable(5).SetActive(false);
		}
		if(settings.settings.ContainsKey("level")){
			level=(string)settings.settings["level"];
		GameObject.Find("createmap").GetComponent<MapParser>().olusturmap((string)settings.settings["level"]);
		// Removes the dontdeleteonload that loadparklevel adds to the Player before a load.
		Destroy(GameObject.FindGameObjectWithTag("Player").GetComponent<dontdeleteonload>());
		// Any previous counter is dropped so that the new one starts at zero crashes.
		if(gidecek.GetComponent<crashcounter>()!=null)
			Destroy(gidecek.GetComponent<crashcounter>());
		crashcounter counter=gidecek.AddComponent<crashcounter>();
		counter.onenter=delegate {
			// This runs on every contact, but carpma only grows for hits 0.35 s apart, so the
			// ninth counted crash hides panel 11 and shows panel 12.
			if(counter.carpma>8) {
				getactivable(11).SetActive(false);
				getactivable(12).SetActive(true);
			}
		};
	}}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void rate(){
		Application.OpenURL ("market://details?id="+packagename);
	}
	public void resetcar(){
		Transform canim=GameObject.FindGameObjectWithTag("Player").transform;
		// Lifts the car 3 units, stops its motion and keeps only its yaw, which puts a flipped car
		// back upright.
		canim.position=new Vector3(canim.position.x,canim.position.y+3,canim.position.z);
		canim.GetComponent<Rigidbody>().velocity=Vector3.zero;
		canim.rotation=Quaternion.Euler(0,canim.rotation.eulerAngles.y,0);
	}
	/// <summary>
	/// kim is the pressed button's GameObject name as passed by inputgelcek; names not listed do
	/// nothing.
	/// </summary>
	public void down(string kim){
	switch (kim) {
		case ("gas"):
		gidecek.SendMessage ("gas",1);
			break;
		case ("handbrake"):
			gidecek.SendMessage ("handbrake",1);
			break;
		case ("brake"):
			gidecek.SendMessage("brake",1);
			break;
		case ("settings"):
			getactivable(1).SetActive(false);
			getactivable(2).SetActive(true);
			break;
		}
	}
	public void up(string kim){
	switch (kim) {
		case ("gas"):
		gidecek.SendMessage ("gas",0);
			break;
		case ("handbrake"):
			gidecek.SendMessage ("handbrake",0);
			break;
		case ("brake"):
			gidecek.SendMessage ("brake",0);
			break;
		}
	}
	public void loadcurrentlevel(){
		Application.LoadLevel (Application.loadedLevel);
	}
	public void moregames(){
		Application.OpenURL ("market://search?q=pub:\"Sample Studio\"");
	}
	public GameObject getactivable(byte type){
		// Searches every activable under this object's root, inactive ones included, on each call
		// and returns the first one with a matching type, or null if none has it.
		List<activable> arr=transform.root.GetComponentsInChildren<activable>(true).ToList();
		foreach(activable a in arr){
			if(a.type==type){
				return a.gameObject;
			}
		}
		return null;
	}
	public void pause(){
		if (Time.timeScale > 0) {
			Time.timeScale = 0;
			AudioListener.pause=true;
			// The pause panel (activable 0) is looked up once and then kept in gpause.
			if (gpause!=null || (gpause=getactivable(0))!=null)
				gpause.SetActive (true);
		} else {
			Time.timeScale = 1;
			AudioListener.pause=false;
			if (gpause!=null || (gpause=getactivable(0))!=null)
				gpause.SetActive (false);
		}
	}
	public void startit(){
		getactivable(1).SetActive(false);
		getactivable(5).SetActive(true);
	}
	public void loadlevel(string x){
		// Going to scene 0 destroys the settings object first.
		if(x=="0") Destroy(settings.gameObject);
		try {
	// An exception from the ad call is swallowed so the load still goes ahead.
	AirScript.stopAirBannerAdTop();
}
		catch {}
		// Time and audio are restored because a load can start while the game is paused.
		Time.timeScale=1;
		AudioListener.pause=false;
		GameObject canim=Instantiate(Resources.Load("loading") as GameObject) as GameObject;
		Money.Save();
		canim.transform.parent=GameObject.FindObjectOfType<Canvas>().transform;
		canim.GetComponent<RectTransform>().localPosition=Vector3.zero;
		// x must parse as an int; the loading prefab's loadlevelnextframe loads that scene a few
		// frames later.
		canim.GetComponent<loadlevelnextframe>().level=int.Parse(x);
	}
	public void repaircar(){
		gidecek.SendMessage("repaircar");
	}
	public void setaccel(string val){
		settings.set("accel",val);
		getactivable(5).SetActive(false);
		getactivable(6).SetActive(true);
		}
	public void setaccelactive(string val){
		// val has the form accel-type: "1-7" stores accel "1", hides activable 7 and shows
		// activable 8.
		settings.set("accel",val.Split('-')[0]);
		byte x=byte.Parse(val.Split('-')[1]);
		getactivable(x).SetActive(false);
		getactivable((byte)(x+1)).SetActive(true);
	}
	public void Loadparklevel(string level){
		// Accel is 0 while activable 5 is visible and 1 otherwise, matching the panel that Start
		// chose.
		loadparklevel.load(level,getactivable(5).activeSelf?0:1);
	}
	public void LoadNextLevel(){
		// level is parsed and incremented, so "3" loads "4".
		loadparklevel.load((int.Parse(level)+1).ToString(),getactivable(5).activeSelf?0:1);
	}
	public void LoadAgain(){
		loadparklevel.load(level,getactivable(5).activeSelf?0:1);
	}
}
