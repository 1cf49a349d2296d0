// Stand-in for the PaperPlaneTools rate box: a "rate this app" dialog shown when its conditions are met; no store is reached. Not the plugin's code.
using System;
using System.Globalization;
using UnityEngine;

namespace PaperPlaneTools
{
    // When the dialog may come up.
    public class Settings
    {
        public int minSessionsCount = 3;
        public int minCustomEventsCount;
        public float delayAfterInstallInSeconds = 3 * 24 * 3600;
        public float delayAfterLaunchInSeconds = 30;
        public float postponeCooldownInSeconds = 24 * 3600;
    }

    // What happened so far, kept in PlayerPrefs under "RateBox.*" (times in UTC seconds).
    public class Statistics
    {
        public int sessionsCount { get => PlayerPrefs.GetInt("RateBox.sessions", 0); set => PlayerPrefs.SetInt("RateBox.sessions", value); }
        public int customEventsCount { get => PlayerPrefs.GetInt("RateBox.events", 0); set => PlayerPrefs.SetInt("RateBox.events", value); }
        public bool dialogIsRated { get => PlayerPrefs.GetInt("RateBox.rated", 0) == 1; set => PlayerPrefs.SetInt("RateBox.rated", value ? 1 : 0); }
        public bool dialogIsRejected { get => PlayerPrefs.GetInt("RateBox.rejected", 0) == 1; set => PlayerPrefs.SetInt("RateBox.rejected", value ? 1 : 0); }
        public double appInstallAt { get => GetTime("RateBox.installAt"); set => SetTime("RateBox.installAt", value); }
        public double dialogPostponedAt { get => GetTime("RateBox.postponedAt"); set => SetTime("RateBox.postponedAt", value); }

        private static double GetTime(string key) => double.TryParse(PlayerPrefs.GetString(key, "0"), NumberStyles.Float, CultureInfo.InvariantCulture, out double t) ? t : 0;
        private static void SetTime(string key, double t) => PlayerPrefs.SetString(key, t.ToString("R", CultureInfo.InvariantCulture));
    }

    public class RateBox
    {
        private static RateBox instance;
        public static RateBox Instance => instance ?? (instance = new RateBox());

        public Settings settings = new Settings();
        public Statistics statistics = new Statistics();
        public string rateUrl, title, message, rateButton, postponeButton, rejectButton;

        // Stand-in only: how often Show was asked, and how often the dialog actually came up.
        public int showRequests, timesShown;

        private bool sessionCounted;
        private float launchTime;

        public static double Now => (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;

        // Called once the texts are known; the first call of a run counts a session (and dates the install).
        public void Init(string rateUrl, string title, string message, string rateButton, string postponeButton, string rejectButton)
        {
            this.rateUrl = rateUrl; this.title = title; this.message = message;
            this.rateButton = rateButton; this.postponeButton = postponeButton; this.rejectButton = rejectButton;
            if (sessionCounted) return;
            sessionCounted = true;
            launchTime = Time.realtimeSinceStartup;
            if (statistics.appInstallAt == 0) statistics.appInstallAt = Now;
            statistics.sessionsCount++;
        }

        public bool CheckConditionsAreMet()
        {
            return sessionCounted && !statistics.dialogIsRated && !statistics.dialogIsRejected
                && statistics.sessionsCount >= settings.minSessionsCount
                && statistics.customEventsCount >= settings.minCustomEventsCount
                && Now - statistics.appInstallAt >= settings.delayAfterInstallInSeconds
                && Time.realtimeSinceStartup - launchTime >= settings.delayAfterLaunchInSeconds
                && Now - statistics.dialogPostponedAt >= settings.postponeCooldownInSeconds;
        }

        public void Show()
        {
            showRequests++;
            if (CheckConditionsAreMet()) ForceShow();
            else Debug.Log("[RateBox stand-in] Show asked; conditions not met, nothing shown");
        }

        // The dialog: a "RateBox" object with the title, the message and three buttons answering OnClick.
        public void ForceShow()
        {
            timesShown++;
            GameObject box = new GameObject("RateBox");
            AddLabel(box, "Title", title);
            AddLabel(box, "Message", message);
            AddLabel(box, "Rate", rateButton).AddComponent<RateBoxButton>().answer = RateBoxButton.Answer.Rate;
            AddLabel(box, "Postpone", postponeButton).AddComponent<RateBoxButton>().answer = RateBoxButton.Answer.Postpone;
            AddLabel(box, "Reject", rejectButton).AddComponent<RateBoxButton>().answer = RateBoxButton.Answer.Reject;
        }

        private static GameObject AddLabel(GameObject parent, string name, string text)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.AddComponent<UILabel>().text = text;
            return go;
        }

        internal void Answer(RateBoxButton.Answer answer)
        {
            if (answer == RateBoxButton.Answer.Rate)
            {
                statistics.dialogIsRated = true;
                Debug.Log("[RateBox stand-in] rate: the store page would open at " + rateUrl);
            }
            else if (answer == RateBoxButton.Answer.Postpone) statistics.dialogPostponedAt = Now;
            else statistics.dialogIsRejected = true;
        }
    }

    // A button of the dialog: records the answer and closes the dialog.
    public class RateBoxButton : MonoBehaviour
    {
        public enum Answer { Rate, Postpone, Reject }
        public Answer answer;

        private void OnClick()
        {
            RateBox.Instance.Answer(answer);
            Destroy(transform.parent ? transform.parent.gameObject : gameObject);
        }
    }

    // The scene's rate box: the game fills the store ids and texts in Awake; Start hands them to RateBox.
    public class RateBoxPrefabScript : MonoBehaviour
    {
        public string appStoreAppId = string.Empty;
        public string playMarketAppBundleId = string.Empty;
        public string title = string.Empty, message = string.Empty;
        public string rateButton = string.Empty, postponeButton = string.Empty, rejectButton = string.Empty;

        private void Start()
        {
            string url = Application.platform == RuntimePlatform.IPhonePlayer
                ? "itms-apps://itunes.apple.com/app/id" + appStoreAppId
                : "market://details?id=" + playMarketAppBundleId;
            RateBox.Instance.Init(url, title, message, rateButton, postponeButton, rejectButton);
        }
    }
}
