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
    /// Raised separately from close. GameAd forwards it as EventRewardedVideoReceivedReward.
    /// </summary>
    void MoPubManager_OnRewardedVideoReceivedRewardEvent(string arg1, string arg2, float arg3)
    {
        if (id == arg1)
        {
            OnRewardSucess();
        }
    }

    void MoPubManager_OnRewardedVideoClosedEvent(string obj)
    {
        if (id == obj)
        {
            OnClose();
        }
    }

    void MoPubManager_OnRewardedVideoLoadedEvent(string obj)
    {
        if (id == obj)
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
