// Stand-in for the OneSignal push SDK (no push service here): StartInit(...).HandleNotificationOpened(...).EndInit()
// records the app id and the handler and prints that push started.
public class OSNotificationOpenedResult
{
}

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static string AppId { get; private set; }
    public static NotificationOpened OpenedHandler { get; private set; }

    public static UnityBuilder StartInit(string appId, string googleProjectNumber = null)
    {
        AppId = appId;
        return new UnityBuilder();
    }

    public class UnityBuilder
    {
        private NotificationOpened opened;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public void EndInit()
        {
            OpenedHandler = opened;
            UnityEngine.Debug.Log("[push] OneSignal started for app " + AppId);
        }
    }
}
