/*
 * Requests one native ad from Google Mobile Ads when the component starts. On success it copies
 * the ad's headline, body, call-to-action text, first image and AdChoices logo into the assigned
 * UI elements; on failure it logs the error message. Either way EventLoadEnd is raised with true
 * or false, so a listener can decide what to show next.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class AdMobNativeView : MonoBehaviour {
    public GameObject goContent;
    public Image adChoicesLogo;
    public Image imageTexture;
    public Text headlineText;
    public Text bodyText;
    public Text callToActionText;
    public string adUnitId;

    public event Action<bool> EventLoadEnd;

    void Start()
    {
        AdLoader adLoader = new AdLoader.Builder(adUnitId).ForNativeAd().Build();
        adLoader.OnNativeAdLoaded += AdLoader_OnNativeAdLoaded;
        adLoader.OnAdFailedToLoad += AdLoader_OnAdFailedToLoad;
        adLoader.LoadAd(new AdRequest.Builder().Build());
    }

    void AdLoader_OnNativeAdLoaded(object sender, NativeAdEventArgs e)
    {
        NativeAd ad = e.nativeAd;
        headlineText.text = ad.GetHeadlineText();
        bodyText.text = ad.GetBodyText();
        callToActionText.text = ad.GetCallToActionText();
        // Only the first entry of the image texture list is shown; both textures are wrapped as
        // sprites by ToSprite.
        imageTexture.sprite = ToSprite(ad.GetImageTextures()[0]);
        adChoicesLogo.sprite = ToSprite(ad.GetAdChoicesLogoTexture());
        if (null != EventLoadEnd)
        {
            EventLoadEnd(true);
        }
    }

    void AdLoader_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("AdMob native ad failed to load: " + e.LoadAdError.GetMessage());
        if (null != EventLoadEnd)
        {
            EventLoadEnd(false);
        }
    }

    /// <summary>
    /// Builds a sprite that covers the whole texture with a centred pivot, e.g. a 1200x628 texture
    /// gives Rect(0, 0, 1200, 628) and pivot (0.5, 0.5).
    /// </summary>
    static Sprite ToSprite(Texture2D tex)
    {
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }
}
