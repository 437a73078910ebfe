/*
 * Factory for the MoPub Android plugin. Init subscribes to the SDK-initialized event, initializes
 * the SDK on the first configured unit and loads plugins for every banner, interstitial and
 * rewarded unit. The initialized event then calls EmitInitDone. Create maps an AdType to its MoPub
 * AdElement subclass.
 */
using UnityEngine;

public class MopubAdFactroy : AdFactory
{
    public override void Init()
    {
        InitMopubSdk();
    }

    public override AdElement Create(AdType adType)
    {
        // Stays null for AdType.Unknown or any unmatched type.
        AdElement ad = null;
        if(AdType.Banner==adType)
        {
            ad = new AdMopubBanner();
        }

        if (AdType.Interstitial == adType)
        {
            ad = new AdMopubInterstitial();
        }

        if (AdType.Reward == adType)
        {
            ad = new AdMopubReward();
        }

        return ad;
    }

    void InitMopubSdk()
    {
        // Subscribed before InitializeSdk, so a completion event raised during the call still
        // reaches the handler.
        MoPubManager.OnSdkInitializedEvent += OnSdkInitializedEvent;
        string adUnitId = MoPubAdUnit.GetInitUnitAd();

        MoPubAndroid.InitializeSdk(new MoPubBase.SdkConfiguration
        {
            AdUnitId = adUnitId,
        });

        MoPubAndroid.LoadBannerPluginsForAdUnits(MoPubAdUnit.BannerAdUnits);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(MoPubAdUnit.InterstitialAdUnits);
        MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(MoPubAdUnit.RewardedVideoAdUnits);
    }

    void OnSdkInitializedEvent(string adUnitId)
    {
        Debug.Log("Mopub OnSdkInitializedEvent");
        EmitInitDone();
    }
}
