using UnityEngine;

public class AdMopubInterstitial : AdElement
{
    protected override void OnInit()
    {
        MoPubManager.OnInterstitialLoadedEvent += MoPubManager_OnInterstitialLoadedEvent;
        MoPubManager.OnInterstitialDismissedEvent += MoPubManager_OnInterstitialDismissedEvent;
    }

    void MoPubManager_OnInterstitialDismissedEvent(string obj)
    {
        if (id == obj)
        {
            OnClose();
        }
    }

    void MoPubManager_OnInterstitialLoadedEvent(string obj)
    {
        if (id == obj)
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
        // Does nothing unless isVisible, so ShowAd(id, false) cannot hide an interstitial.
        if (isVisible)
        {
            MoPubAndroid.ShowInterstitialAd(id);
        }
    }

}
