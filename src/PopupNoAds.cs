/*
 * Shows a no-ads shop popup on a spaced-out schedule and pauses the game while it is open. Awake
 * hides the popup, fills the product images from names stored in PlayerPrefs and reads the
 * schedule. showIfNeeded counts requests in PlayerPrefs and opens the popup once the count reaches
 * the next scheduled value. Close or ShopNow then restore the saved Time.timeScale and call the
 * matching callback given to the last showIfNeeded.
 */
using System;
using Fabric.Crashlytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupNoAds : MonoBehaviour
{
    public delegate void PopupNoAdsCallOnClose();

    public static PopupNoAds instance;
    public UITexture[] products;
    public GameObject popup;
    private PopupNoAds.PopupNoAdsCallOnClose callAtClose;
    private PopupNoAds.PopupNoAdsCallOnClose callOnShop;
    /// <summary>
    /// Fallback schedule, kept when the stored one is empty or fails to parse.
    /// </summary>
    private int[] repetitions = { 1, 3, 5 };
    private float previousTimeScale = 1f;
    private void Awake()
    {
        popup.SetActive(false);

        for (int i = 0; i < products.Length; i++)
        {
            // Keys are numbered from 1, so products[0] reads POPUPNOADS_PRODUCT1. A missing name
            // or texture leaves that image as it was.
            string textureName = PlayerPrefs.GetString(string.Format("POPUPNOADS_PRODUCT{0}", (i + 1)), string.Empty);
            if (!string.IsNullOrEmpty(textureName))
            {
                Texture2D texture2D = (Texture2D)(Resources.Load(string.Format("Store/{0}", textureName)));
                if (texture2D != null)
                {
                    products[i].mainTexture = texture2D;
                }
            }
        }

        // Request counts between showings; with the default, the popup appears on the 1st request,
        // then after 5 more, then after every 15.
        string string_repetitions = PlayerPrefs.GetString("POPUPNOADS_REPETITIONS", "1;5;15");
        try
        {
            string[] repArray = string_repetitions.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int[] parsed = new int[repArray.Length];
            for (int j = 0; j < repArray.Length; j++)
            {
                parsed[j] = int.Parse(repArray[j], Master.SysCulture);
            }
            if (parsed.Length > 0)
            {
                // Replaces the schedule only when every entry parsed; one bad entry throws before
                // this point and the previous values stay.
                repetitions = parsed;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            Crashlytics.RecordCustomException("POPUPNOADS_REPETITIONS Parsing", ex.Message, ex.StackTrace);
        }
        // Set last, so instance is only published once setup is done.
        instance = this;
    }

    public bool showIfNeeded(PopupNoAds.PopupNoAdsCallOnClose _callAtClose = null, PopupNoAds.PopupNoAdsCallOnClose _callOnShop = null)
    {
        // Callbacks are replaced on every call, even when the popup is not shown.
        callAtClose = _callAtClose;
        callOnShop = _callOnShop;
        int requests = PlayerPrefs.GetInt("POPUPNOADS_REQUEST", 0) + 1;
        int shown = PlayerPrefs.GetInt("POPUPNOADS_SHOW", 0);
        // Past the end of the schedule, the last value repeats.
        int showAt = repetitions[repetitions.Length - 1];
        if (shown < repetitions.Length)
        {
            showAt = repetitions[shown];
        }
        Debug.LogFormat("Popup no ads Repetition np:{0} showat:{1}", requests, showAt);
        if (requests >= showAt)
        {
            RAnalytics.DesignEvents("POPUPNOADS", "View", null, null, null);
            ShowPopup();
            // Showing resets the request count and advances the schedule index.
            PlayerPrefs.SetInt("POPUPNOADS_REQUEST", 0);
            PlayerPrefs.SetInt("POPUPNOADS_SHOW", shown + 1);
            return true;
        }
        PlayerPrefs.SetInt("POPUPNOADS_REQUEST", requests);
        return false;
    }

    public void Close()
    {
        RAnalytics.DesignEvents("POPUPNOADS", "NoThanks", null, null, null);
        HidePopup();
    }

    public void ShopNow()
    {
        RAnalytics.DesignEvents("POPUPNOADS", "Shop", null, null, null);
        MenuViewShopAndMore.SourceMenu = ("Home");
        MenuViewShopAndMore.ProductID = -2;
        MenuViewShopAndMore.TargetPanel = 1;
        if (SceneManager.GetActiveScene().name.Equals("menu"))
        {
            MenuMaster.instance.LoadView("ShopAndMore");
        }
        else
        {
            Master.ActiveMenu = ("ShopAndMore");
            MenuMaster.PlaySceneLevel("menu");
        }
        popup.SetActive(false);

        Time.timeScale = previousTimeScale;
        if (callOnShop != null)
        {
            callOnShop();
        }
    }

    private void ShowPopup()
    {
        Debug.Log("SCALE:" + Time.timeScale);
        popup.SetActive(true);
        // Saved so that HidePopup and ShopNow can restore the game's speed.
        previousTimeScale = Time.timeScale;
        Time.timeScale = 0f;
    }

    private void HidePopup()
    {
        popup.SetActive(false);

        Time.timeScale = previousTimeScale;
        if (callAtClose != null)
        {
            callAtClose();
        }
    }
}
