// Stand-in for the MobileCore ad SDK's Unity bridge. There is no ad server: nothing is shown.
using UnityEngine;

namespace UnityAndroid
{
	public class MobilecoreUserProperties { }

	public class MobilecoreAndroid
	{
		public MobilecoreAndroid(string devHash, int logLevel, GameObject listener, MobilecoreUserProperties properties, string[] adUnits) { }
		// Host side: how many interstitials were asked for in this run.
		public static int interstitials;
		public void ShowInterstitial() { interstitials++; Debug.Log("MobileCore: interstitial asked for"); }
	}
}
