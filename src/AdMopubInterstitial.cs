/*
 * Interstitial ad backed by the MoPub Android plugin. Init hooks the global loaded and dismissed
 * events, each filtered by this unit's id, into OnLoaded and OnClose. Req asks the plugin for a
 * new ad.
 */
using UnityEngine;

public class AdMopubInterstitial : AdElement
{
    protected override void OnInit()
    {
        MoPubManager.OnInterstitialLoadedEvent += MoPubManager_OnInterstitialLoadedEvent;
        MoPubManager.OnInterstitialDismissedEvent += MoPubManager_OnInterstitialDismissedEvent;
    }

    void MoPubManager_OnInterstitialDismissedEvent(string adUnitId)
    {
        if (id == adUnitId)
        {
            OnClose();
        }
    }

    void MoPubManager_OnInterstitialLoadedEvent(string adUnitId)
    {
        if (id == adUnitId)
        {
            OnLoaded();
        }
    }

    protected override void OnReq()
    {
        MoPubAndroid.RequestInterstitialAd(id, "", "");
    }

    protected override void OnShow()
    {
        // When isVisible is false, Show does nothing, so a hide request has no effect on an
        // interstitial.
        if (isVisible)
        {
            MoPubAndroid.ShowInterstitialAd(id);
        }
    }

}
