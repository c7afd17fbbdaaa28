/*
 * Starts AirPush ads on launch and keeps one copy alive across scenes, destroying any older one.
 * The first escape press shows the cached smart wall and sets cikcakmi. After that, a closed wall
 * or any ad error quits the app. Errors and missing ads also show a MobileCore interstitial once
 * per run when mobilcore is set.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityAndroid;

public class CallAirpush : MonoBehaviour {

	IntPtr JavaClass;
	IntPtr obj_Activity;
	static GameObject yarkan;
	private static int sayisi=3;
	public bool mobilcore;
	void Start () {
		AirScript.setSDKStatus ("EnableSDK");
		AirScript.startAirBannerAdTop (false);
		AirScript.StartAirBanner360Ad ();
		AirScript.cacheAirSmartWallAd();
		// Gives the SDK this object's name, so the string handlers below are tied to that name.
		AirScript.setGameObject (gameObject.name);
		if (yarkan != gameObject)
			Destroy (yarkan);
		DontDestroyOnLoad (gameObject);
		yarkan = gameObject;
	}
	// Update is called once per frame
	void Update () {
		// cikcakmi lets only the first escape show the wall, and it turns later error and close
		// handlers into quits.
		if(Input.GetKeyUp("escape")&&!cikcakmi){
			AirScript.showCachedAirSmartWallAd();
			cikcakmi=true;
		}
		
	}
	void noAdAvailableListener(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
		
		// When AirPush has no ad, MobileCore is tried before any quit.
		callmc ();
		
		if (cikcakmi) {
			Application.Quit ();
		}
	}
	bool cikcakmi;
	void onAdCached(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdError(string arg)
	{
		callmc ();
		Debug.Log ("Publisher Call back called:" + arg);
		
		if (cikcakmi) {
			Application.Quit ();
		}
	}
	
	private static bool tmmi;
	void callmc(){
		// tmmi is static, so the interstitial shows at most once per run even across replaced
		// copies. With mobilcore off, nothing is shown.
		if (tmmi||!mobilcore)
			return;
		var properties = new MobilecoreUserProperties ();
			var mobileCoreInstance = new MobilecoreAndroid ("YOUR_MOBILECORE_DEV_HASH", 0, gameObject, properties, 
			                                                new string[] {
			"INTERSTITIAL",
			"DIRECT_TO_MARKET",
			"STICKEEZ"
			});
			mobileCoreInstance.ShowInterstitial();
		tmmi = true;
	}
	void onSDKIntegrationError(string arg)
	{
		callmc ();
		Debug.Log ("Publisher Call back called:" + arg);
	}
	void onSmartWallAdClosed(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
		// Quits only once escape has set cikcakmi.
		if (cikcakmi) {
			Application.Quit ();
		}
	}
	
	void onSmartWallAdShowing(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdClickListener(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdExpandedListner(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdLoadedListener(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onAdLoadingListener(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onCloseListener(string arg)
	{
		Debug.Log ("Publisher Call back called:" + arg);
	}
	
	void onErrorListener(string arg)
	{
		callmc ();
		Debug.Log ("Publisher Call back called:" + arg);
		if (cikcakmi) {
			Application.Quit ();
		}
	}
}
