/*
 * Boot-time tests check the remote config, the update gate, the house ad, push setup, the rating
 * box and analytics naming. They run in one of two ways: in a separate host process fed a script
 * of frames, dumps and clicks, or in process by adding components and stepping the engine loop.
 * The Web fake serves canned bodies per URL and is disposed when each test ends. Several tests
 * boot repeatedly against the same prefs, so order matters: each boot leaves values and download
 * timestamps that the next boot reads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using PaperPlaneTools;
using Xunit;

public class BootTests
{
    /// <summary>
    /// The fake server answers this URL, and the privacy test also expects it to appear in the host
    /// output as the fetched address.
    /// </summary>
    const string Config = "https://config.example/el/cfg_google.txt";

    class Intro : MonoBehaviour { }

    [Fact]
    public void RemoteConfigShowsThePrivacyTextsAcceptStoresItsVersionThenAMandatoryUpdateHasNoLater()
    {
        string dir = Support.NewDataDir();
        using var web = new Web().Put(Config, "PRIVACY_SHOW=YES\nPRIVACY_REMOTE_VER=7\nPRIVACY_TITLE_EN=Privacy\n" +
            "PRIVACY_TEXT_EN=We keep no data\nREQUIRED_VERSION=1.2.0\nREQUIRED_VERSION_MANDATORY=YES\n");
        // The script waits five frames, dumps the UI, accepts privacy, dumps again and quits, so
        // the second dump holds the post-acceptance state.
        string output = Support.Host(dir, "frames 5\ndump\nclick AcceptPrivacy\ndump\nquit\n", "RemoteConfig");
        // Everything before the first "VERSION STATE" is the privacy screen and the rest is the
        // update check that follows acceptance; a missing marker gives -1 and Substring throws,
        // failing the test.
        int accepted = output.IndexOf("VERSION STATE");
        string privacy = output.Substring(0, accepted), update = output.Substring(accepted);
        Assert.Contains(Config, privacy);           // fetched over TLS
        Assert.Contains("goPrivacyText: We keep no data", privacy);
        Assert.Contains("titleLabel: Privacy", privacy);
        // While the privacy text is shown, the logo is expected to be absent from the dump.
        Assert.DoesNotContain("goLogo", privacy);
        Assert.Contains("POPUPUPDATE:View", update);
        // REQUIRED_VERSION_MANDATORY=YES must remove the later button from the update popup.
        Assert.DoesNotContain("UpdateLaterButton", update);
        // Accepting copies the remote version 7 into the local PRIVACY_VER pref, which later boots
        // compare against PRIVACY_REMOTE_VER.
        Assert.Contains("string PRIVACY_VER=7", Support.ReadPrefs(dir));
    }

    /// <summary>
    /// Creates the config component, hides its update popup so any later active state can only come
    /// from this boot, and runs three frames; each call is a new boot against the current prefs.
    /// </summary>
    static RemoteConfig Boot()
    {
        var config = new GameObject("RemoteConfig").AddComponent<RemoteConfig>();
        config.UpdatePopup.SetActive(false);
        EngineLoop.Run(3);
        return config;
    }

    [Fact]
    public void ConfigIsFetchedAtMostOnceADayAndKeepsEverythingAfterTheFirstEquals()
    {
        Support.Fresh();
        SceneManager.Register("intro", typeof(Intro));
        // The body has a value that itself contains '=' and a line with no '=' at all, to check
        // that lines split at the first '=' and that keyless lines are skipped.
        using var web = new Web().Put(Config, "URL=http://x.example/?a=1\nno key here\nSTATE=first\n");
        Boot();
        Assert.Equal("http://x.example/?a=1", PlayerPrefs.GetString("URL"));
        Assert.False(PlayerPrefs.HasKey("no key here"));
        Assert.Equal("intro", SceneManager.GetActiveScene().name);

        // The second boot falls within the one-day window, so the new body must not be read and
        // STATE stays "first".
        web.Put(Config, "STATE=second\n");
        Boot();
        Assert.Equal("first", PlayerPrefs.GetString("STATE"));
        // Moving the last-download tick count back 25 hours, past the 24-hour limit, lets the
        // third boot fetch again.
        PlayerPrefs.SetString("LastDownloadConfig", DateTime.Now.AddHours(-25).Ticks.ToString());
        Boot();
        Assert.Equal("second", PlayerPrefs.GetString("STATE"));
    }

    [Fact]
    public void OnlyANewerRequiredVersionShowsTheUpdatePopupAndAnAcceptedPrivacyIsNotShownAgain()
    {
        Support.Fresh();
        SceneManager.Register("intro", typeof(Intro));
        // A download time of now blocks the fetch, so only the prefs set here drive the boot;
        // equal remote and local privacy versions (7 and 7) mark privacy as already accepted.
        PlayerPrefs.SetString("LastDownloadConfig", DateTime.Now.Ticks.ToString());
        PlayerPrefs.SetString("PRIVACY_SHOW", "YES");
        PlayerPrefs.SetString("PRIVACY_REMOTE_VER", "7");
        PlayerPrefs.SetString("PRIVACY_VER", "7");
        // Against the app version these tests run with, 0.9.99, 1.0 and 1.0.0b must not count as
        // newer, while 1.0.1 and 2 must; 1.0.0b shows that a suffix on an equal version is not an
        // upgrade.
        foreach (var (version, newer) in new[] { ("0.9.99", false), ("1.0", false), ("1.0.0b", false), ("1.0.1", true), ("2", true) })
        {
            PlayerPrefs.SetString("REQUIRED_VERSION", version);
            RemoteConfig config = Boot();
            Assert.False(config.goPrivacyText.activeSelf);
            Assert.True(config.UpdatePopup.activeSelf == newer, version);
            // Without the mandatory flag, the later button stays active in every case.
            Assert.True(config.UpdateLaterButton.activeSelf);
        }
    }

    [Fact]
    public void RemoteSettingsGateShowsTheUpdatePopupWithoutLaterForAMandatoryNewerVersion()
    {
        // Both versions are mandatory; only 1.0.1 is newer than the build.
        foreach (string required in new[] { "1.0.0", "1.0.1" })
        {
            Support.Fresh();
            RemoteSettings.Values["REQUIRED_VERSION"] = required;
            RemoteSettings.Values["REQUIRED_VERSION_MANDATORY"] = "YES";
            var handler = new GameObject("RemoteSettingsHandler").AddComponent<RemoteSettingsHandler>();
            GameObject popup = handler.transform.Find("m_updatePopup").gameObject;
            popup.SetActive(false);
            EngineLoop.Run(2);
            Assert.Equal(required == "1.0.1", popup.activeSelf);
            // The later button is hidden only when the popup is shown for a mandatory newer
            // version.
            Assert.Equal(required != "1.0.1", handler.transform.Find("m_updateLaterButton").gameObject.activeSelf);
        }
    }

    [Fact]
    public void HouseAdShowsTheDownloadedImageCachesItAndOpensItsTarget()
    {
        string dir = Support.NewDataDir();
        // Remote_Banner holds the click target and the image URL, in that order, separated by ';'.
        Support.WritePrefs(dir, "string Remote_Banner=http://ads.example/go;http://ads.example/img/banner.png");
        using var web = new Web().Put("http://ads.example/img/banner.png", new Texture2D(3, 2).EncodeToPNG());
        string output = Support.Host(dir, "frames 3\ndump\nclick OpenUrl\nquit\n", "RemoteIntroAds");
        Assert.Contains("OpenURL: http://ads.example/go", output);
        // Exactly one png in the data dir shows that the downloaded image was cached there.
        Assert.Single(Directory.GetFiles(dir, "*.png"));
        // With the served file deleted, the second run can only get the image from its cache,
        // which it reports as a 3x2 texture load.
        File.Delete(Path.Combine(web.Dir, "ads.example/img/banner.png"));
        string cached = Support.Host(dir, "frames 3\ndump\nquit\n", "RemoteIntroAds");
        Assert.Contains("Load Texture w:3 h:2", cached);
    }

    [Fact]
    public void PushStartsTheRateBoxGetsItsStoreAndTextsAndAnalyticsGetsTheJoinedNameAlsoFromTheDebugPanel()
    {
        Support.Fresh();
        Flight.Add<OneSignalScript>();
        Flight.Add<RateBoxScript>();
        EngineLoop.Run(2);
        Assert.Equal(OneSignalScript.APP_ID, OneSignal.initialized.appId);
        Assert.Equal("market://details?id=it.cyvavan.extremelandings", RateBox.Instance.rateUrl);
        Assert.Equal(Localization.Get("rate_popup_reject_button"), RateBox.Instance.rejectButton);
        // Null parts are dropped but empty ones keep their separator: "MENU", "Play", null, "",
        // "Level2" joins to "MENU:Play::Level2".
        RAnalytics.DesignEvents("MENU", "Play", null, "", "Level2");
        Assert.Equal("MENU:Play::Level2", GameAnalytics.DesignEvents.Last());
        Flight.Add<PluginTest>();
        // The debug panel's button sends its own design event through the same path.
        GUI.PressButton("Game Analytics");
        EngineLoop.Run(2);
        Assert.Equal("CAREER:View", GameAnalytics.DesignEvents.Last());
        // Clears the static init record so later tests in this process do not see this one's app
        // id.
        OneSignal.initialized = null;
    }
}
