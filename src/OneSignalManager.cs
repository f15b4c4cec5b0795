/*
 * Starts the OneSignal push SDK when the component starts and registers a static handler for
 * notifications the user opens.
 */
using UnityEngine;

public class OneSignalManager : MonoBehaviour
{
    private void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER")
        .HandleNotificationOpened(HandleNotificationOpened)
        .EndInit();
    }

    //onesignal notification handler
    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
