// Stand-in for the PaperPlaneTools rate box: keeps the store link and texts it is given; Show brings up no dialog. Not the plugin's code.
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBox
    {
        private static RateBox instance;
        public static RateBox Instance => instance ?? (instance = new RateBox());

        public string rateUrl, title, message, rateButton, postponeButton, rejectButton;

        // Called once the texts are known.
        public void Init(string rateUrl, string title, string message, string rateButton, string postponeButton, string rejectButton)
        {
            this.rateUrl = rateUrl; this.title = title; this.message = message;
            this.rateButton = rateButton; this.postponeButton = postponeButton; this.rejectButton = rejectButton;
        }

        public void Show() => Debug.Log("[RateBox stand-in] Show asked; nothing shown");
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
