using UnityEngine;

public class GameAn : MonoBehaviour
{
    void Awake()
    {
        InitUmeng();
        InitFaceBook();
    }

    void InitUmeng()
    {

        // Channel comes from the runtime platform, and anything other than Android or iPhone
        // reports "Unknown".
        string appkey = MoPubAdUnit.UmengAppKey;
        string channel = "Unknown";
        if (RuntimePlatform.Android == Application.platform)
        {
            channel = "Android";
        }
        else if (RuntimePlatform.IPhonePlayer == Application.platform)
        {
            channel = "IOS";
        }


        Umeng.Analytics.StartWithAppKeyAndChannelId(appkey, channel);
        Umeng.Analytics.SetLogEnabled(false);
        // Every user signs in under the same fixed profile id.
        Umeng.GA.ProfileSignIn("1111");
    }

    void InitFaceBook()
    {
        if (!Facebook.Unity.FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            Facebook.Unity.FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
        }
    }

    void InitCallback()
    {
        if (Facebook.Unity.FB.IsInitialized)
        {
            // Signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Called when Facebook UI hides or reveals the game. timeScale 0 freezes time-scaled updates
    /// until it is shown again.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Events logged before Facebook finishes initialising are dropped, not queued.
    /// </summary>
    public static void LogEvent(string eventID)
    {
        if (Facebook.Unity.FB.IsInitialized)
        {
            Facebook.Unity.FB.LogAppEvent(eventID, 1);
        }
    }

}
