// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), a plain one: the banner and the
// interstitial keep whether they are loaded and shown, and a shown ad is printed.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public readonly List<string> testDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }
            public AdRequest Build() => request;
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class BannerView
    {
        public bool isLoaded, isShown;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) => isLoaded = true;
        public void Show() { isShown = isLoaded; Debug.Log("AdMob: banner shown"); }
        public void Hide() => isShown = false;
        public void Destroy() => isLoaded = isShown = false;
    }

    public class InterstitialAd
    {
        bool loaded;
        public static int timesShown;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() { timesShown++; loaded = false; Debug.Log("AdMob: interstitial shown"); }
    }
}
