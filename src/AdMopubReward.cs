using UnityEngine;

public class AdMopubReward : AdElement
{
    protected override void OnInit()
    {
        // Handlers ignore the ad unit id, so every rewarded element reacts to any unit's events.
        MoPubManager.OnRewardedVideoLoadedEvent += MoPubManager_OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoClosedEvent += MoPubManager_OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += MoPubManager_OnRewardedVideoReceivedRewardEvent;
    }

    /// <summary>
    /// Raised separately from close. GameAd forwards it as EventRewardedVideoReceivedReward.
    /// </summary>
    void MoPubManager_OnRewardedVideoReceivedRewardEvent(string arg1, string arg2, float arg3)
    {
        OnRewardSucess();
    }

    void MoPubManager_OnRewardedVideoClosedEvent(string obj)
    {
        OnClose();
    }

    void MoPubManager_OnRewardedVideoLoadedEvent(string obj)
    {
        OnLoaded();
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
