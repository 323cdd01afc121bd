// Stand-in for the Easy Mobile asset (EasyMobile), a plain one: it keeps whether it is initialized
// and the banner shown, prints the ads it shows and the native alerts as a device would show them.
using UnityEngine;

namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;
        public static bool IsInitialized() => initialized;
        public static void Init() => initialized = true;
        internal static void Reset() => initialized = false;
    }

    public enum BannerAdPosition { Top, Bottom }

    public class AdMobClientImpl
    {
        public bool IsInitialized => RuntimeManager.IsInitialized();
    }

    public static class Advertising
    {
        public static bool bannerShown { get; private set; }
        public static int interstitialsShown { get; private set; }
        public static AdMobClientImpl AdMobClient { get; } = new AdMobClientImpl();
        public static void ShowBannerAd(BannerAdPosition position) { bannerShown = true; Debug.Log("Easy Mobile: banner shown"); }
        public static void HideBannerAd() => bannerShown = false;
        public static void ShowInterstitialAd() { interstitialsShown++; Debug.Log("Easy Mobile: interstitial shown"); }
    }

    public static class NativeUI
    {
        public static void Alert(string title, string message) => Debug.Log("Alert: " + title + " " + message);
    }
}
