// Stand-in for the OneSignal push SDK: the init builder is kept, no push service is reached. Not OneSignal's code.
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
        => new UnityBuilder { appId = appId, googleProjectNumber = googleProjectNumber };

    public class UnityBuilder
    {
        public string appId, googleProjectNumber;
        public NotificationOpened notificationOpenedDelegate;
        public OSInFocusDisplayOption inFocusDisplay = OSInFocusDisplayOption.InAppAlert;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { notificationOpenedDelegate = handler; return this; }
        public UnityBuilder InFocusDisplaying(OSInFocusDisplayOption display) { inFocusDisplay = display; return this; }
        public void EndInit()
        {
            initialized = this;
            Debug.Log("[OneSignal stand-in] init " + appId + " (no push service here)");
        }
    }
}
