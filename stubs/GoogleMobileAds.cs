// Stand-in for the Google Mobile Ads Unity plugin (6+): a native ad made from its unit id, a second later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdLoader
    {
        string adUnitId;
        public event EventHandler<NativeAdEventArgs> OnNativeAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        AdLoader(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public class Builder
        {
            string adUnitId;
            public Builder(string adUnitId) { this.adUnitId = adUnitId; }
            public Builder ForNativeAd() { return this; }
            public AdLoader Build() { return new AdLoader(adUnitId); }
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[AdMob] LoadAd " + adUnitId);
            if (StubClock.Mode == "fail")
            {
                StubClock.After(1, () => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { LoadAdError = new LoadAdError() }));
            }
            else if (StubClock.Mode != "none")
            {
                StubClock.After(1, () => OnNativeAdLoaded?.Invoke(this, new NativeAdEventArgs { nativeAd = new NativeAd(adUnitId) }));
            }
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class NativeAdEventArgs : EventArgs
    {
        public NativeAd nativeAd;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public LoadAdError LoadAdError;
    }

    public class LoadAdError
    {
        /// <summary>
        /// This stub always gives the same text. In the SDK, the message describes the actual load
        /// error.
        /// </summary>
        public string GetMessage() { return "No fill (STUB_ADS=fail)"; }
    }

    public class NativeAd
    {
        string id;
        internal NativeAd(string adUnitId) { id = adUnitId; }
        public string GetHeadlineText() { return "Native ad " + id; }
        public string GetBodyText() { return "Body of native ad " + id; }
        public string GetCallToActionText() { return "Open " + id; }
        public List<Texture2D> GetImageTextures() { return new List<Texture2D> { new Texture2D(1200, 627) }; }
        public Texture2D GetAdChoicesLogoTexture() { return new Texture2D(40, 40); }
    }
}
