// Stand-in for the Android local-notification plugin's LocalNotification (no device here): each notification asked for
// is kept in Scheduled (one per id, a later one replacing it) and printed.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public class Entry
    {
        public int Id;
        public long Delay;    // ms
        public long Interval; // ms, 0: once
        public string Title;
        public string Message;
    }

    public static readonly List<Entry> Scheduled = new List<Entry>();

    public static void setSound(string soundName)
    {
    }

    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        Schedule(new Entry { Id = id, Delay = delayMs, Title = title, Message = message });
    }

    public static void SendRepeatingNotification(int id, long delayMs, long timeoutMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        Schedule(new Entry { Id = id, Delay = delayMs, Interval = timeoutMs, Title = title, Message = message });
    }

    private static void Schedule(Entry entry)
    {
        Scheduled.RemoveAll(e => e.Id == entry.Id);
        Scheduled.Add(entry);
        Debug.Log("[notification] #" + entry.Id + " after " + entry.Delay + " ms" + (entry.Interval > 0 ? ", every " + entry.Interval + " ms" : "") + ": " + entry.Title + ": " + entry.Message);
    }
}
