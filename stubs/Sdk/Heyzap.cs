// Stand-in for the Heyzap ads SDK: no ad network is reached, no ad is ever available; calls are logged. Not Heyzap's code.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) => Record("Start " + publisherId);
        public static void ShowMediationTestSuite() => Record("ShowMediationTestSuite (no ad network here)");

        internal static void Record(string call) => Debug.Log("[Heyzap stand-in] " + call);
    }

    public class HZShowOptions
    {
        public string Tag = "default";
    }

    public class HZBannerShowOptions : HZShowOptions { }

    // Never available: a show fails at once.
    public static class HZInterstitialAd
    {
        public static bool IsAvailable(string tag = null) => false;
        public static void ShowWithOptions(HZShowOptions options) => HeyzapAds.Record("HZInterstitialAd.Show " + (options?.Tag ?? "default"));
    }

    // A banner is never loaded: showing one fails and nothing appears.
    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) => HeyzapAds.Record("HZBannerAd.Show " + (options?.Tag ?? "default"));
        public static void Hide() => HeyzapAds.Record("HZBannerAd.Hide");
    }
}
