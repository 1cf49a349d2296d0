/*
 * Holds a caller's action behind a no-internet popup that pauses the game. ShowIfNeeded either
 * runs the callback at once or opens the popup, saves Time.timeScale and stores the callback. Hide
 * closes the popup only once the device reports network reachability, then restores time and
 * resumes the callback.
 */
using Fabric.Crashlytics;
using UnityEngine;

public class PopupNoInternet : MonoBehaviour
{
    public delegate void Callback();

    public static PopupNoInternet instance;
    public GameObject popup;

    private PopupNoInternet.Callback continueProcess;
    private float previousTimeScale = 1f;

    private void Awake()
    {
        instance = this;
        popup.SetActive(false);
    }

    public void ShowIfNeeded(PopupNoInternet.Callback continueProcess = null)
    {
        bool offlineLock = false;
        Debug.LogFormat("offlineLock = {0}, Master.Ads = {1}, IsInternetConnectionEnabled() = {2}", offlineLock, Master.Ads, IsInternetConnectionEnabled());
        if (offlineLock && Master.Ads && !IsInternetConnectionEnabled())
        {
            RAnalytics.DesignEvents("POPUPNOINTERNET", "Show", null, null, null);

            popup.SetActive(true);
            previousTimeScale = Time.timeScale;
            Time.timeScale = 0f;
            this.continueProcess = continueProcess;
        }
        else if (continueProcess != null)
        {
            continueProcess();
        }
    }

    public void Hide()
    {
        // Without reachability the retry does nothing and the popup stays open.
        if (IsInternetConnectionEnabled())
        {
            RAnalytics.DesignEvents("POPUPNOINTERNET", "RetryOK", null, null, null);

            popup.SetActive(false);

            Time.timeScale = previousTimeScale;
            if (continueProcess != null)
            {
                continueProcess();
            }
        }
    }

    private bool IsInternetConnectionEnabled()
    {
        // Any carrier or local network counts, so this does not prove that the internet itself is
        // reachable.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
