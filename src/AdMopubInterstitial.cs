using UnityEngine;

public class AdMopubInterstitial : AdElement
{
    protected override void OnInit()
    {
        // Handlers ignore the ad unit id, so every interstitial element reacts to any unit's
        // events.
        MoPubManager.OnInterstitialLoadedEvent += MoPubManager_OnInterstitialLoadedEvent;
        MoPubManager.OnInterstitialDismissedEvent += MoPubManager_OnInterstitialDismissedEvent;
    }

    void MoPubManager_OnInterstitialDismissedEvent(string obj)
    {
        OnClose();
    }

    void MoPubManager_OnInterstitialLoadedEvent(string obj)
    {
        OnLoaded();
    }

    protected override void OnReq()
    {
        MoPubAndroid.RequestInterstitialAd(id, "", "");
    }

    protected override void OnShow()
    {
        // Does nothing unless isVisible, so ShowAd(id, false) cannot hide an interstitial.
        if (isVisible)
        {
            MoPubAndroid.ShowInterstitialAd(id);
        }
    }

}
