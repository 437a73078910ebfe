/*
 * Static configuration of app identifiers and ad unit id lists, grouped by ad kind, with lookups
 * over them. GetInitUnitAd picks the unit id the SDK is initialized with. GetAdType tells which
 * list a unit id belongs to. GameAd and the factory use these lists to build, type and load every
 * ad element.
 */
using UnityEngine;

public class MoPubAdUnit
{
    public static readonly string AppName = "Shaped Squish";
    public static readonly string AppBundleId = "com.selnonor.shapedshift";
    public static readonly string AdMobAppId = "YOUR_ADMOB_APP_ID";
    public static readonly string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
    public static readonly string UmengAppKey = "YOUR_UMENG_APP_KEY";

    public static readonly string[] BannerAdUnits = new[] {
        "YOUR_BANNER_AD_UNIT_ID"
    };

    public static readonly string[] InterstitialAdUnits = new[] {
        "YOUR_INTERSTITIAL_AD_UNIT_ID"
    };

    public static readonly string[] RewardedVideoAdUnits = new[] {
        "YOUR_REWARDED_VIDEO_AD_UNIT_ID"
    };

    /// <summary>
    /// GetAdType does not consult this list; the splash code uses its first entry.
    /// </summary>
    public static readonly string[] NativeAdUnits = new[] {
        "YOUR_NATIVE_AD_UNIT_ID"
    };

    /// <summary>
    /// Checks the banner, interstitial and rewarded lists in that order and returns the first entry
    /// of the first non-empty list.
    /// </summary>
    public static string GetInitUnitAd()
    {
        if (BannerAdUnits.Length > 0)
        {
            return BannerAdUnits[0];
        }
        if (InterstitialAdUnits.Length > 0)
        {
            return InterstitialAdUnits[0];
        }
        if (RewardedVideoAdUnits.Length > 0)
        {
            return RewardedVideoAdUnits[0];
        }
        return "";
    }

    /// <summary>
    /// A linear search using string Equals; every array element must be non-null, because Equals is
    /// called on it.
    /// </summary>
    static bool IsHasItem(string[] array, string item)
    {
        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i].Equals(item))
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// Lists are checked banner first, so an id present in two lists gets the earlier list's type;
    /// an id in no list yields Unknown.
    /// </summary>
    public static AdType GetAdType(string adUnit)
    {
        if (IsHasItem(BannerAdUnits, adUnit))
        {
            return AdType.Banner;
        }
        if (IsHasItem(InterstitialAdUnits, adUnit))
        {
            return AdType.Interstitial;
        }
        if (IsHasItem(RewardedVideoAdUnits, adUnit))
        {
            return AdType.Reward;
        }

        return AdType.Unknown;
    }

}
