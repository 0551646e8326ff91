// Stand-ins for the ad SDKs (Unity Ads, Chartboost, StartApp, Google Mobile Ads), which can't be had
// here. No ad is shown: each prints which ad it was asked for and counts it in shown.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool isInitialized;
        public static int shown;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady(string placementId = null) => isInitialized;

        // An ad shown here counts as watched to the end.
        public static void Show(string placementId = "video", ShowOptions options = null)
        {
            Console.WriteLine("Unity Ads: " + placementId);
            shown++;
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { MainMenu }

    public static class Chartboost
    {
        public static int shown;

        public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Chartboost: cache " + location);
        public static void showInterstitial(CBLocation location) { Console.WriteLine("Chartboost: " + location); shown++; }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() => Console.WriteLine("StartApp: init");
        public static void showSplash() => Console.WriteLine("StartApp: splash");
    }
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static int shown;

    public void ShowInterstitial() { Console.WriteLine("Google Mobile Ads: interstitial"); shown++; }
}
