// Stand-in for the Heyzap ads SDK: no ad network is reached, no ad is ever available; calls are recorded. Not Heyzap's code.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        // Stand-in only: every call made, in order ("Start YOUR_ID", "HZInterstitialAd.Show default", ...).
        public static readonly List<string> Calls = new List<string>();

        public static void Start(string publisherId, int options) => Record("Start " + publisherId);
        public static void ShowMediationTestSuite() => Record("ShowMediationTestSuite (no ad network here)");

        internal static void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("[Heyzap stand-in] " + call);
        }
    }

    // Told how an ad went: "show", "hide", "failed", "click", "available", "fetch_failed", ...
    public delegate void AdDisplayListener(string state, string tag);

    public class HZShowOptions
    {
        public string Tag = "default";
    }

    public class HZBannerShowOptions : HZShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";
        public string Position = POSITION_BOTTOM;
    }

    // Never available: a fetch finds nothing and a show fails at once (the listener hears "fetch_failed" / "failed").
    public static class HZInterstitialAd
    {
        private static AdDisplayListener listener;
        public static bool IsAvailable(string tag = null) => false;
        public static void ShowWithOptions(HZShowOptions options)
        {
            string tag = options?.Tag ?? "default";
            HeyzapAds.Record("HZInterstitialAd.Show " + tag);
            listener?.Invoke("failed", tag);
        }
    }

    // A banner is never loaded: showing one fails and nothing appears.
    public static class HZBannerAd
    {
        private static AdDisplayListener listener;
        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            options = options ?? new HZBannerShowOptions();
            HeyzapAds.Record("HZBannerAd.Show " + options.Tag + " " + options.Position);
            listener?.Invoke("failed", options.Tag);
        }
        public static void Hide() => HeyzapAds.Record("HZBannerAd.Hide");
    }
}
