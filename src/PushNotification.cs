using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

using Facebook.Unity;

public class PushNotification : MonoBehaviour
{
    public string[] mNotificationMessages;
    public float[] mTimeIntervals;

    private void Start()
    {

    }

    /// <summary>
    /// Notifications are scheduled each time the app goes to the background, not when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            SetPeriodicNotifications();
        }
    }    

    //this function is used to add notifications programmatically
    //id = to identify the notification
    //title = title of notification
    //message = body of notification
    //time = time to trigger the notification in ms
    //soundName = custom sound title to go into notification
    public void sendNotification(int id,string title, string message, float time, string soundName)
    {
        LocalNotification.setSound(soundName);
        // Casting to long drops any fraction of a millisecond, e.g. 1500.7 becomes 1500.
        LocalNotification.SendNotification(id, (long)time, title, message, new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
    }

    //this is sued to send repeating notifcation
    //id = to identify the notification
    //title = title of notification
    //message = body of notification
    //time = time to trigger the notification in ms
    //soundName = custom sound title to go into notification
    public void sendRepeatingNotfication(int id,string title, string message, long time ,long interval, string soundName)
    {
        LocalNotification.setSound(soundName);
        LocalNotification.SendRepeatingNotification(id, time, interval, title, message, new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
    }

    void SetLocalNotification(string title, string text, float seconds, string soundName)
    {
    }
    
    //this funtion is to set up periodic notification given a certain time interval
    void SetPeriodicNotifications()
    {
        //sample for notification on multiple time interval user specify
        for (int i = 0; i < mTimeIntervals.Length; i++)
        {
            // Each slot picks its message on its own, so the same message can appear more than
            // once.
            int _notiRand = UnityEngine.Random.Range(0, mNotificationMessages.Length);
            sendNotification(i, "Roda Fantasi Hiburan", mNotificationMessages[_notiRand], mTimeIntervals[i], string.Empty);

        }

        // The gold message reuses the first interval, so mTimeIntervals needs at least one entry.
        if ((int)Inventory.Instance.SavedGold >= 50000)
        {
            sendNotification(100, "Roda Fantasi Hiburan", "Tahniah! Agak Mengagumkan! Anda berjaya mengumpul sebanyak 50,000 koin. Anda patut menyertai acara istimewa kami to menangi hadiah lumayan!", mTimeIntervals[0], string.Empty);
        }
    }
}
