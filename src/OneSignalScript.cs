/*
 * Starts the OneSignal SDK on scene start with APP_ID and no in-focus alert; opened notifications
 * go to an empty handler.
 */
using UnityEngine;

public class OneSignalScript : MonoBehaviour { 
    public static string APP_ID = "YOUR_ONESIGNAL_APP_ID"; 
    
    void Start() {
        OneSignal.StartInit(APP_ID, null)
            .HandleNotificationOpened(HandleNotificationOpened)
            .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.None)
            .EndInit();
    }
    
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
