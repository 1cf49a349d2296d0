// Stand-in for the OneSignal push SDK: the app id of the last init is kept, no push service is reached. Not OneSignal's code.
using UnityEngine;

public class OSNotificationOpenedResult
{
}

public static class OneSignal
{
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    // Stand-in only: what the last EndInit set up (null until then).
    public static UnityBuilder initialized;

    public static UnityBuilder StartInit(string appId, string googleProjectNumber = null)
        => new UnityBuilder { appId = appId };

    public class UnityBuilder
    {
        public string appId;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) => this;
        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display) => this;
        public void EndInit()
        {
            initialized = this;
            Debug.Log("[OneSignal stand-in] init " + appId + " (no push service here)");
        }
    }
}
