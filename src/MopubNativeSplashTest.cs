/*
 * Runs the native splash flow on its own, without GameAd. Start initializes the MoPub SDK on the
 * first test banner unit, with debug logging and no mediated networks. It then loads plugins for
 * the test banner, interstitial, rewarded and rich-media rewarded units. When the SDK reports
 * ready, the handler attaches UnityPluginMopub, subscribes to four native splash callbacks,
 * creates the splash wrapper and requests it. The loaded callback shows the ad; the others only
 * log.
 */
using UnityEngine;

//test
public class MopubNativeSplashTest : MonoBehaviour
{
    readonly string[] _bannerAdUnits = new[] {
        "YOUR_TEST_BANNER_AD_UNIT_ID",
    };

    readonly string[] _interstitialAdUnits = new[] {
        "YOUR_TEST_INTERSTITIAL_AD_UNIT_ID",
    };

    readonly string[] _rewardedVideoAdUnits = new[] {
        "YOUR_TEST_REWARDED_VIDEO_AD_UNIT_ID",
    };

    readonly string[] _rewardedRichMediaAdUnits = new[] {
        "YOUR_TEST_REWARDED_RICH_MEDIA_AD_UNIT_ID",
    };


    readonly string nativeSplashUnit = "YOUR_TEST_NATIVE_SPLASH_AD_UNIT_ID";

    UnityPluginMoPubNativeSplash nativeAd;
    void Start()
    {
        // Subscribed before InitializeSdk, so the ready event reaches this handler.
        MoPubManager.OnSdkInitializedEvent += MoPubManager_OnSdkInitializedEvent;
        string initializeSdkOnAdUnit = _bannerAdUnits[0];
        MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
        {
            AdUnitId = initializeSdkOnAdUnit,
            LogLevel = MoPubBase.LogLevel.MPLogLevelDebug,
            MediatedNetworks = new MoPubBase.MediatedNetwork[0],
        });

        MoPubAndroid.LoadBannerPluginsForAdUnits(_bannerAdUnits);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(_interstitialAdUnits);
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_rewardedVideoAdUnits);
        // Rich-media units go through the rewarded video plugin loader as well.
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(_rewardedRichMediaAdUnits);
    }

    void MoPubManager_OnSdkInitializedEvent(string adUnitId)
    {
        // The component must exist before the request, so its Emit methods can raise the static
        // events subscribed below.
        MoPubManager.Instance.gameObject.AddComponent<UnityPluginMopub>();
        UnityPluginMopub.OnNativeSplashLoadedEvent += UnityPluginMopub_OnNativeSplashLoadedEvent;
        UnityPluginMopub.OnNativeSplashClosedEvent += UnityPluginMopub_OnNativeSplashClosedEvent;
        UnityPluginMopub.OnNativeSplashFailedEvent += UnityPluginMopub_OnNativeSplashFailedEvent;
        UnityPluginMopub.OnNativeSplashImpressionEvent += UnityPluginMopub_OnNativeSplashImpressionEvent;


        // The wrapper is created before Request, so the loaded handler finds nativeAd set.
        nativeAd = new UnityPluginMoPubNativeSplash(nativeSplashUnit);
        nativeAd.Request();
    }

    void UnityPluginMopub_OnNativeSplashClosedEvent(string adUnitId)
    {
        Debug.Log("UnityPluginMopub_OnNativeSplashClosedEvent");
    }

    void UnityPluginMopub_OnNativeSplashLoadedEvent(string adUnitId)
    {
        Debug.Log("UnityPluginMopub_OnNativeSplashLoadedEvent");
        // Shows as soon as it loads; nothing here continues to another scene afterward.
        nativeAd.Show();
    }

    void UnityPluginMopub_OnNativeSplashFailedEvent(string adUnitId)
    {
        Debug.Log("UnityPluginMopub_OnNativeSplashFailedEvent");
    }

    void UnityPluginMopub_OnNativeSplashImpressionEvent(string adUnitId)
    {
        Debug.Log("UnityPluginMopub_OnNativeSplashImpressionEvent");
    }
}
