using System;
using UnityEngine;
using Heyzap;

/// <summary>
/// The game's ad wrapper, on an object named "iAD" that starts the ad network once. Ads show only
/// while Master.Ads is on (nothing purchased); the callbacks always run, shown or not.
/// </summary>
public class iAD : MonoBehaviour {

	public string publisherId = "YOUR_HEYZAP_PUBLISHER_ID";

	static iAD instance;
	static bool bannerShown;

	static void Ensure() {
		if (instance != null) return;
		GameObject go = new GameObject("iAD");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<iAD>();
	}

	void Awake() {
		HeyzapAds.Start(publisherId, HeyzapAds.FLAG_NO_OPTIONS);
	}

	public static void HideBannerIfNeeded() {
		if (!bannerShown) return;
		HZBannerAd.Hide();
		bannerShown = false;
	}

	public static void LoadBannerIfNeeded(string placement) {
		if (!Master.Ads || bannerShown) return;
		Ensure();
		HZBannerShowOptions options = new HZBannerShowOptions();
		options.Tag = placement;
		HZBannerAd.ShowWithOptions(options);
		bannerShown = true;
	}

	public static bool StaticShowInterstitial(string placement) {
		if (!Master.Ads) return false;
		Ensure();
		if (!HZInterstitialAd.IsAvailable(placement)) return false;
		HZShowOptions options = new HZShowOptions();
		options.Tag = placement;
		HZInterstitialAd.ShowWithOptions(options);
		return true;
	}

	public static void StaticShowInterstitialAndCall(string placement, Action callback) {
		StaticShowInterstitial(placement);
		callback();
	}

	public static void ShowEndOrStartInterstitialAndCall(Action callback) {
		StaticShowInterstitialAndCall("game_end_or_start", callback);
	}
}
