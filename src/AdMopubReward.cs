/*
 * Rewarded-video ad backed by the MoPub Android plugin. Init subscribes to the global loaded,
 * closed and reward-received events. Each handler ignores events for other unit ids and forwards
 * the rest to OnLoaded, OnClose or OnRewardSucess. Req requests a video, and Show plays it only
 * when isVisible is true.
 */
using UnityEngine;

public class AdMopubReward : AdElement
{
    protected override void OnInit()
    {
        MoPubManager.OnRewardedVideoLoadedEvent += MoPubManager_OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoClosedEvent += MoPubManager_OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += MoPubManager_OnRewardedVideoReceivedRewardEvent;
    }

    /// <summary>
    /// The label and amount from the plugin are dropped here; only the fact of the reward is passed
    /// on.
    /// </summary>
    void MoPubManager_OnRewardedVideoReceivedRewardEvent(string adUnitId, string label, float amount)
    {
        if (id == adUnitId)
        {
            OnRewardSucess();
        }
    }

    void MoPubManager_OnRewardedVideoClosedEvent(string adUnitId)
    {
        if (id == adUnitId)
        {
            OnClose();
        }
    }

    void MoPubManager_OnRewardedVideoLoadedEvent(string adUnitId)
    {
        if (id == adUnitId)
        {
            OnLoaded();
        }
    }

    protected override void OnReq()
    {
        MoPubAndroid.RequestRewardedVideo(id);
    }

    protected override void OnShow()
    {
        if (isVisible)
        {
            MoPubAndroid.ShowRewardedVideo(id);
        }
    }
}
