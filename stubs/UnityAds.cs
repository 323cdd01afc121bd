// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), a plain one: a shown video "plays"
// at once and ends, with the result Finished unless a test's own call sets another. It pays,
// grants and unlocks nothing itself: that is the listeners' and callbacks' part.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        public static bool isInitialized { get; private set; }
        /// <summary>How the next videos end; only a test's own call sets another than Finished.</summary>
        public static ShowResult result = ShowResult.Finished;
        public static int timesShown { get; private set; }

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady() => isInitialized;
        public static bool IsReady(string placementId) => isInitialized;
        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);

        public static void Show() => Show(null, null);
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            if (!isInitialized) { Debug.LogWarning("Unity Ads: not initialized"); return; }
            timesShown++;
            Debug.Log("Unity Ads: video " + (placementId ?? "video") + " shown, " + result);
            foreach (var l in listeners.ToArray()) l.OnUnityAdsDidStart(placementId);
            foreach (var l in listeners.ToArray()) l.OnUnityAdsDidFinish(placementId, result);
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset() { listeners.Clear(); isInitialized = false; result = ShowResult.Finished; timesShown = 0; }
    }
}
