/*
 * Banner ad backed by the MoPub Android plugin. Init subscribes to the global ad-loaded event and
 * ignores other unit ids. Req creates the banner at bottom center.
 */
using UnityEngine;

public class AdMopubBanner : AdElement
{
    /// <summary>
    /// Requests repeat after every close or timeout, and this flag keeps CreateBanner to the first
    /// one.
    /// </summary>
    bool isBannerCreated = false;
    protected override void OnInit()
    {
        MoPubManager.OnAdLoadedEvent += MoPubManager_OnAdLoadedEvent;
    }

    void MoPubManager_OnAdLoadedEvent(string adUnitId, float height)
    {
        if (id == adUnitId)
        {
            OnLoaded();
        }
    }

    protected override void OnReq()
    {
        if (!isBannerCreated)
        {
            isBannerCreated = true;
            MoPubAndroid.CreateBanner(id, MoPubBase.AdPosition.BottomCenter);
        }

    }

    protected override void OnShow()
    {
        // Passes isVisible straight through, so the same call both shows and hides the banner.
        MoPubAndroid.ShowBanner(id, isVisible);
    }
}
