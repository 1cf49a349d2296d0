/*
 * Fills the rating popup component's store identifiers and texts in Awake, before that popup is
 * used. Master.LiteVersion picks either the lite or the pro pair of store IDs. The title, message
 * and three button labels come from localization.
 */
using PaperPlaneTools;
using UnityEngine;

public class RateBoxScript : MonoBehaviour
{
    [SerializeField]
    private string liteAppStoreAppId = "896180361";
    
    [SerializeField]
    private string litePlayMarketAppBundleId = "it.cyvavan.extremelandings";
    
    [SerializeField]
    private string proAppStoreAppId = "900404152";
    
    [SerializeField]
    private string proPlayMarketAppBundleId = "it.cyvavan.extremelandingspro";
    
    [SerializeField]
    private RateBoxPrefabScript rateBoxPrefabScript;
    
    void Awake()
    {
        rateBoxPrefabScript.appStoreAppId = Master.LiteVersion ? liteAppStoreAppId : proAppStoreAppId;
        rateBoxPrefabScript.playMarketAppBundleId = Master.LiteVersion ? litePlayMarketAppBundleId : proPlayMarketAppBundleId;
        
        // The localized title and message are format strings. Their {0} is replaced with the
        // product name from player settings.
        rateBoxPrefabScript.title = string.Format(Localization.Get("rate_popup_title"),Application.productName);
        rateBoxPrefabScript.message = string.Format(Localization.Get("rate_popup_message"),Application.productName);
        
        rateBoxPrefabScript.rateButton = Localization.Get("rate_popup_rate_button");
        rateBoxPrefabScript.postponeButton = Localization.Get("rate_popup_postpone_button");
        rateBoxPrefabScript.rejectButton = Localization.Get("rate_popup_reject_button");
    }
}
