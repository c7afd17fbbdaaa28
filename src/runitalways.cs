/*
 * Unless a CallAirpush object exists, each Start builds a new ad wrapper, stores it in the static
 * property, and shows an interstitial only on every other Start, because the counter is static.
 */
using UnityEngine;
using UnityAndroid;

public class runitalways : MonoBehaviour
{

    // Use this for initialization
    void Start()

    {
		if (FindObjectOfType<CallAirpush> () != null) {
			return;

		}

        UnityAndroid.MobilecoreUserProperties mMobilecoreUserProperties = new UnityAndroid.MobilecoreUserProperties();
        mMobilecoreAndroid = new UnityAndroid.MobilecoreAndroid("YOUR_MOBILECORE_DEV_HASH", 0, this.gameObject, mMobilecoreUserProperties, new string[] { "INTERSTITIAL", "DIRECT_TO_MARKET", "STICKEEZ" });
        // sayisi starts at 3, so the first Start shows (3 is odd), the second skips (4), and the
        // third shows again (5).
        if (sayisi % 2 == 1)
        {
            mMobilecoreAndroid.ShowInterstitial();
        }
        sayisi++;
    }
    public static MobilecoreAndroid mMobilecoreAndroid { get; set; }



    // Update is called once per frame
    void Update()
    {

    }

    private static int sayisi = 3;
    
}
