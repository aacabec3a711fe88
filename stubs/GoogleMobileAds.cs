// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad network that can't be
// reached here: the types that src/ names, and a banner and an interstitial that print what they
// show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    /// <summary>
    /// Shows itself once loaded.
    /// </summary>
    public class BannerView
    {
        string adUnitId;
        AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Show();
        public void Show() => Debug.Log("AdMob banner: " + adUnitId + " at " + position);
    }

    /// <summary>
    /// Loaded by LoadAd; shown once per load.
    /// </summary>
    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded) Debug.Log("AdMob interstitial: " + adUnitId);
            loaded = false;
        }
    }
}
