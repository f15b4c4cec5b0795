/*
 * Reads the event schedule from the player's EventJson, keeps only the first event, and drives the
 * countdown text and button on the event screen. InitEventTimer parses the day/month/year start
 * and end dates into static fields. Before the start it shows the days remaining; after it, the
 * timer enables the parent button and sets runExpiryTimer so that Update counts down to the end.
 * The static IsOngoing reads the same end date, and EventManager's PlayEvent calls it before
 * loading gameplay.
 */
using System.Collections.Generic;
using MiniJSONV;
using System;
using UnityEngine;
using UnityEngine.UI;
public class EventTimer : MonoBehaviour {
    [HideInInspector]
    public static EventTimer instance;
    public Text timerText;
    public GameObject menangText;

    public bool runExpiryTimer = false;

    /// <summary>
    /// Cleared on every InitEventTimer and holds at most one event, because only the first entry is
    /// read.
    /// </summary>
    public static List<Dictionary<string, object>> sortedEvents =
           new List<Dictionary<string, object>>();

    private string eventName;
    private double diffinSec;
    public static string eventStartDateString;
    public static string eventEndDateString;
    /// <summary>
    /// Stays null until an event is found; EventManager passes it with each save.
    /// </summary>
    public static string currentCampaign;
    public static bool activateEvent = false;

    /// <summary>
    /// These keep their default year-1 value until InitEventTimer parses them, so IsOngoing returns
    /// false before then.
    /// </summary>
    private static DateTime eventEndDate;
    private static DateTime eventStartDate;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    void Start() {
        // Cleared on each start so that a campaign from an earlier visit is not kept when the JSON
        // has no event.
        currentCampaign = null;
        InitEventTimer();
    }


    void Update() {
        // After the start, the countdown is refreshed every frame; once the end passes, the button
        // is disabled and clearing activateEvent stops both branches.
        if (activateEvent && runExpiryTimer)
        {
            if (IsOngoing())
            {
                System.TimeSpan diff = eventEndDate.Subtract(PlayfabManager.GetTime().ToLocalTime());
                // Whole days fill the first slot, so the hour slot never goes above 23.
                timerText.text = string.Format("Tamat dalam - {0:00}H : {1:00}J : {2:00}M : {3:00}S", diff.Days, diff.Hours, diff.Minutes, diff.Seconds);
            }
            else
            {
                activateEvent = false;
                timerText.text = eventName + " Tamat";
                menangText.gameObject.SetActive(false);
                transform.parent.GetComponent<Button>().interactable = false;
            }
        }
        else if (activateEvent && eventStartDate.Subtract(PlayfabManager.GetTime().ToLocalTime()).TotalSeconds <= 0)
        {
            // The start passed while the screen was open.
            InitEventTimer();
        }
    }

    public void InitEventTimer() {
        sortedEvents.Clear();
        // When Json.Deserialize gives null, only the failure text is shown and the dates are left
        // unchanged.
        Dictionary<string, object> dict = Json.Deserialize(PlayerManager.Instance.playerData.EventJson) as Dictionary<string, object>;
        if (dict == null) 
        {
            timerText.text = "Gagal untuk mendapat info acara";
            return;
        }
        List<object> eventInfoList = dict["event_info"] as List<object>;
        int eventLen = eventInfoList.Count;

        // Only the first entry of event_info is used, however long the list is.
        if(eventLen > 1)
        {
            eventLen = 1;
        }
        for (int i = 0; i < eventLen; i++)
        {
            Dictionary<string, object> dictEvent = eventInfoList[i] as Dictionary<string, object>;
            sortedEvents.Add(dictEvent);
            print("Activate event");
            activateEvent = true;
            currentCampaign = "PlayerCampaignIQ";
            eventName = dictEvent["event_name"].ToString();
            eventStartDateString = dictEvent["event_start_date"].ToString();
            eventEndDateString = dictEvent["event_end_date"].ToString();
        }

        if (activateEvent)
        {
            // Only the text before the first space is kept and read as day/month/year, so any time
            // part is dropped and each date falls at midnight.
            string[] eventStartSplits = eventStartDateString.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            string[] eventEndSplits = eventEndDateString.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

            string[] splitedDateStart = eventStartSplits[0].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
            string[] splitedDateEnd = eventEndSplits[0].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

            eventStartDate = new DateTime(int.Parse(splitedDateStart[2]), int.Parse(splitedDateStart[1]), int.Parse(splitedDateStart[0]));

            eventEndDate = new DateTime(int.Parse(splitedDateEnd[2]), int.Parse(splitedDateEnd[1]), int.Parse(splitedDateEnd[0]));

            diffinSec = eventStartDate.Subtract(PlayfabManager.GetTime().ToLocalTime()).TotalSeconds;
          

            // A positive difference means the start is still ahead; diff.Days drops partial days,
            // so 36 hours shows 1 day.
            if (diffinSec > 0)
            {
                System.TimeSpan diff = eventStartDate.Subtract(PlayfabManager.GetTime().ToLocalTime());
                timerText.text = string.Format("{0}: {1} hari lagi",eventName, diff.Days);
            }
            else
            {
                runExpiryTimer = true;
                transform.parent.GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            timerText.text = "Akan Diumumkan";
        }
       
         
    }

    public static bool IsOngoing()
    {
        //check if time is greater than the end time, if yes event pass
        if (eventEndDate.Subtract(PlayfabManager.GetTime().ToLocalTime()).TotalSeconds > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
