// Stand-in for the AirPush ad SDK's Unity bridge. There is no ad server: nothing is ever shown.
// Banner calls log what they would show; the wall answers that no ad is available.
using UnityEngine;

public static class AirScript
{
	static string receiver;
	// Host side: how many banners were started in this run.
	public static int banners;
	public static void setSDKStatus(string status) { Debug.Log("AirPush: SDK " + status); }
	public static void startAirBannerAdTop(bool cache) { banners++; Debug.Log("AirPush: banner at the top"); }
	public static void stopAirBannerAdTop() { Debug.Log("AirPush: banner at the top stopped"); }
	public static void StartAirBanner360Ad() { banners++; Debug.Log("AirPush: 360 banner"); }
	public static void cacheAirSmartWallAd() { Debug.Log("AirPush: smart wall cached"); }
	public static void setGameObject(string name) { receiver = name; }
	// As the SDK calls back, on a later frame, the object named by setGameObject hears that there is no ad.
	public static void showCachedAirSmartWallAd()
	{
		if (receiver == null) return;
		var go = new GameObject("AirPush answer");
		Object.DontDestroyOnLoad(go);
		go.AddComponent<Answer>().to = receiver;
	}

	class Answer : MonoBehaviour
	{
		public string to;
		void Update()
		{
			GameObject go = GameObject.Find(to);
			if (go != null) go.SendMessage("noAdAvailableListener", "no ad available");
			Destroy(gameObject);
		}
	}
}
