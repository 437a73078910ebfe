/*
 * Wires six UI buttons to GameAd.ins.ShowAd for the first banner, interstitial and rewarded unit,
 * passing true to show and false to hide. A show pressed before a unit has loaded is stored and
 * applied on load. For interstitial and rewarded units, a hide only clears that stored request,
 * because their Show does nothing when isVisible is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAdTest : MonoBehaviour
{
    public Button buttonShowBanner;
    public Button buttonHideBanner;

    public Button buttonShowInterstitial;
    public Button buttonHideInterstitial;

    public Button buttonShowRewarded;
    public Button buttonHideRewarded;

    void Start()
    {
        buttonShowBanner.onClick.AddListener(ButtonShowBanner_OnClick);
        buttonHideBanner.onClick.AddListener(ButtonHideBanner_OnClick);

        buttonShowInterstitial.onClick.AddListener(ButtonShowInterstitial_OnClick);
        buttonHideInterstitial.onClick.AddListener(ButtonHideInterstitial_OnClick);

        buttonShowRewarded.onClick.AddListener(ButtonShowRewarded_OnClick);
        buttonHideRewarded.onClick.AddListener(ButtonHideRewarded_OnClick);
    }

    void ButtonShowBanner_OnClick()
    {
        // Uses only index 0 of each unit list, so it needs at least one entry per list; other
        // units are not reachable from these buttons.
        GameAd.ins.ShowAd(MoPubAdUnit.BannerAdUnits[0], true);
    }

    void ButtonHideBanner_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.BannerAdUnits[0], false);
    }

    void ButtonShowInterstitial_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], true);
    }

    void ButtonHideInterstitial_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], false);
    }

    void ButtonShowRewarded_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], true);
    }

    void ButtonHideRewarded_OnClick()
    {
        GameAd.ins.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], false);
    }

}
