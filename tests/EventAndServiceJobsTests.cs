// Jobs 20-24 of JOBS.md: the event menu, the event calendar and timer, ads, pop-ups and connection, notifications.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EventAndServiceJobsTests
{
    // The game's once-a-session statics as a new app process has them.
    static void FreshSession()
    {
        EventTimer.activateEvent = false;
        // showPrize is private and static, so it is set through reflection; if the field were
        // renamed, GetField would return null and SetValue would throw.
        typeof(EventManager).GetField("showPrize", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
    }

    /// <summary>
    /// Builds EventInfo title data holding one event. The invariant culture keeps the slashes and
    /// colons of dd/MM/yyyy HH:mm the same on any machine, and seconds are dropped.
    /// </summary>
    static string EventInfo(DateTime start, DateTime end)
    {
        return "{\"event_info\": [{\"event_name\": \"Karnival Merdeka\", \"event_start_date\": \""
            + start.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) + "\", \"event_end_date\": \""
            + end.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture) + "\"}]}";
    }

    [Fact]
    public void Job20_EventMenuGivesTicketsSellsThemAndPlaysMalaysia()
    {
        // FreshSession runs first so that this run gets a first session's welcome panel and prize
        // display.
        FreshSession();
        Harness.Start("EventScene");
        Harness.Do("wait 0.1");
        Assert.Contains("[Canvas/WelcomePanel]", Harness.Shown());
        // A first visit gives 10 tickets and records NewToEvent as "1" on the account.
        Assert.Equal(10, Inventory.Instance.SavedTicket);
        Assert.Equal("1", PlayFabServer.Current.GetData("NewToEvent"));

        Harness.Do("tap WelcomeOkButton");
        Harness.Do("tap BuyTicketButton");
        Harness.Do("tap PlusButton");
        Harness.Do("tap PlusButton");
        // Typing 9 and then 3000000 leaves 3 in the field, priced at 3,000, which is 1,000 gold a
        // ticket; buying 2 later leaves 3000 gold, which fits that price.
        Harness.Do("type TicketInputField 9");
        Harness.Do("type TicketInputField 3000000");
        string dialog = Harness.Shown();
        Assert.Contains("PurchaseTicketPanel/TicketInputField/Text: 3", dialog);
        Assert.Contains("PurchaseTicketPanel/PriceText: 3,000", dialog);
        // Text that is not a number makes the Yes button not interactable, and the harness's reply
        // to the tap says so.
        Harness.Do("type TicketInputField x");
        Assert.Contains("not interactable", Harness.Do("tap TicketYesButton"));
        Harness.Do("type TicketInputField 2");
        Harness.Do("tap TicketYesButton");
        Assert.Contains("TicketText: 12", Harness.Shown());
        Assert.Equal(3000, Inventory.Instance.SavedGold);
        Assert.Equal("12", Harness.Saved("PlayerEventTickets"));

        Harness.Do("tap MallButton");
        Assert.Contains("OpenURL http://m.mall.example", Harness.Log());

        // On a second visit the welcome panel stays hidden, and the prize carousel moves to the
        // next prize after 3 seconds.
        Harness.Do("load EventScene");
        Harness.Do("wait 1");
        string revisit = Harness.Shown();
        Assert.Contains("[Canvas/PrizePanel]", revisit);
        Assert.DoesNotContain("WelcomePanel", revisit);
        Assert.Contains("PrizeCarousel/PrizeText: Telefon Pintar", revisit);
        Harness.Do("wait 3");
        Assert.Contains("PrizeCarousel/PrizeText: Jam Tangan Pintar", Harness.Shown());

        // Playing costs one ticket, taking 12 down to 11, and picks the Malaysia category.
        Harness.Do("tap PlayButton");
        Harness.Do("wait 0.1");
        Assert.Equal("GameplayScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Malaysia", Category.category);
        Assert.Equal("11", Harness.Saved("PlayerEventTickets"));

        // With no tickets, Play opens the no-ticket panel and the player stays on EventScene.
        Inventory.Instance.SavedTicket = 0;
        Harness.Do("load EventScene");
        Harness.Do("tap PlayButton");
        Assert.Contains("[Canvas/NotificationUI/NoTicketPanel]", Harness.Shown());
        Assert.Equal("EventScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job21_CalendarClaimsOncePerDayAndTimerCountsToTheEnd()
    {
        FreshSession();
        Harness.Start("mainmenu");
        // The event list is emptied before the guest log-in, so the timer reads Akan Diumumkan.
        PlayFabServer.TitleData["EventInfo"] = "{\"event_info\": []}";
        Harness.Do("tap GuestButton");
        Harness.Do("tap GuestPlayButton");
        Harness.Do("wait 0.1");
        Harness.Do("load EventScene");
        string first = Harness.Shown();
        Assert.Contains("TimerText: Akan Diumumkan", first);
        Assert.Contains("MessageText: Anda telah log masuk hari ke-1!", first);
        // The first calendar day gives 100 IQ.
        Assert.Equal(100, Inventory.Instance.SavedIQ);

        DateTime now = PlayfabManager.GetTime();
        DateTime start = now.Date.AddDays(3);
        PlayFabServer.TitleData["EventInfo"] = EventInfo(start, start.AddDays(7));
        PlayerManager.Instance.playFab.GetTitleData();
        // The last claim is moved 30 hours back, which is more than one day and less than two, so
        // day 2 of the calendar is due.
        PlayerManager.Instance.playFab.UpdateEventCalendarTime(now.AddHours(-30).ToString());
        Harness.Do("wait 0.1");
        Harness.Do("load EventScene");
        string second = Harness.Shown();
        // The event starts at midnight three days ahead and Days counts only whole days: at 10:00
        // the gap is 2 days 14 hours, so the text says 2.
        Assert.Contains("TimerText: Karnival Merdeka: " + (start - now).Days + " hari lagi", second);
        Assert.Contains("hari ke-2!", second);
        Assert.Contains("EventMenu/Calendar/Day2/Shadow: Dituntut", second);
        // Day 2 adds 200 IQ to the first 100, making 300, and Play stays off until the event
        // starts.
        Assert.Equal(300, Inventory.Instance.SavedIQ);
        Assert.Contains("is not interactable", Harness.Do("tap PlayButton"));

        PlayFabServer.TitleData["EventInfo"] = EventInfo(now.Date.AddDays(-1), now.Date.AddDays(1));
        PlayerManager.Instance.playFab.GetTitleData();
        // A claim 50 hours back skips a whole day, so the calendar restarts at day 1 with no Day 2
        // shadow; the event now runs from midnight yesterday to midnight tomorrow.
        PlayerManager.Instance.playFab.UpdateEventCalendarTime(now.AddHours(-50).ToString());
        Harness.Do("wait 0.1");
        Harness.Do("load EventScene");
        string missed = Harness.Shown();
        Assert.Contains("hari ke-1!", missed);
        Assert.DoesNotContain("Day2/Shadow", missed);
        // ED001 shows progress 1 both in the mission center and in the Achievements data saved on
        // the account.
        Assert.Equal(1, MissionCenter.GetCurrentProgress("ED001"));
        Assert.Equal(1, PlayerManager.getAchievementList(Harness.Saved("Achievements")).Single(a => a.ID == "ED001").Progress);

        // Shifting cachedServerTime by the gap between the current reading and two seconds before
        // the event's end makes GetTime report that moment.
        PlayfabManager.cachedServerTime += now.Date.AddDays(1).AddSeconds(-2) - PlayfabManager.GetTime();
        Harness.Do("wait 0.1");
        // Contains stops after the first seconds digit, so both 00 and 01 match.
        Assert.Contains("TimerText: Tamat dalam - 00H : 00J : 00M : 0", Harness.Shown());
        // After another 2.5 seconds the end has passed: the ended text shows, no winner text
        // appears and Play is off.
        Harness.Do("wait 2.5");
        string ended = Harness.Shown();
        Assert.Contains("TimerText: Karnival Merdeka Tamat", ended);
        Assert.DoesNotContain("MenangText", ended);
        Assert.Contains("is not interactable", Harness.Do("tap PlayButton"));
    }

    [Fact]
    public void Job22_BannerOnlyInGameModeAnalyticsRewardsAndInHouseAds()
    {
        // A rewarded ad for Bankrupt uses up one quota and saves the new count, and its reward
        // message reads Muflis.
        Harness.Start("GameplayScene");
        Harness.Do("wait 1");
        int quota = PlayerManager.Instance.playerData.WatchAdsQuota;
        AdManager.Instance.ShowRewardedAd("Bankrupt");
        Harness.Do("wait 0.1");
        Assert.Equal(quota - 1, PlayerManager.Instance.playerData.WatchAdsQuota);
        Assert.Equal((quota - 1).ToString(), PlayFabServer.Current.GetData("WatchAdsQuota"));
        Assert.Contains("MessageText: Muflis!", Harness.Shown());

        Assert.Contains("[analytics] screen: Scene: Game Play Scene", Harness.Log());
        // Loading GameModeScene shows the banner and logs the new scene's name for analytics.
        Assert.Contains("[ads] banner shown", Harness.Do("load GameModeScene"));
        Assert.Contains("[analytics] screen: Scene: Game Mode Scene", Harness.Log());
        // The bonus ad records the second claim and opens the daily bonus panel.
        Harness.Do("tap BonusAdButton");
        Assert.True(PrefsManager.GetBool("claim2ndTime"));
        Assert.Contains("[Canvas/DailyBonusPanel]", Harness.Shown());
        // Five taps on the mission button bring up an interstitial, and time runs at normal speed
        // afterwards.
        for (int i = 0; i < 5; i++)
        {
            Harness.Do("tap MissionButton");
        }
        Assert.Contains("Showing Interstitial", Harness.Log());
        Assert.Equal(1f, Time.timeScale);
        // The in-house ad does not come on every load, so the scene is reloaded up to 10 times
        // until its image exists; tapping it opens the store page and removes it.
        for (int i = 0; i < 10 && GameObject.Find("InHouseAdImage") == null; i++)
        {
            Harness.Do("load GameModeScene");
        }
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.", Harness.Do("tap InHouseAdImage"));
        Assert.Null(GameObject.Find("InHouseAdImage"));
        // Loading EventScene hides the banner and does not show it again.
        string back = Harness.Do("load EventScene");
        Assert.Contains("[ads] banner hidden", back);
        Assert.DoesNotContain("[ads] banner shown", back);

        // The in-house banner can be requested outside GameModeScene, and its close button removes
        // it.
        AdManager.Instance.RequestInHouseBannerAd();
        Harness.Do("wait 0.1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.", Harness.Do("tap InHouseBannerImage"));
        Harness.Do("tap InHouseBannerCloseButton");
        Assert.Null(GameObject.Find("InHouseBannerImage"));

        // LoadingScene again: its AdManager goes at once, requesting nothing, and the kept one's banner still works.
        Assert.DoesNotContain("[ads] banner loaded", Harness.Do("load LoadingScene"));
        AdManager.Instance.RequestInHouseBannerAd();
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.", Harness.Do("tap InHouseBannerImage"));

        // The high score is written to and read back from the ad manager's prefs.
        AdManager.Instance.SetHighScorePrefs(4200);
        Assert.Equal(4200, AdManager.Instance.GetHighScorePrefs());
    }

    [Fact]
    public void Job23_PopUpsFailedSaveRetryOrLogOutAndInternetCheck()
    {
        // The welcome and daily panels are dismissed first, before the purchase.
        Harness.Start("EventScene");
        Harness.Do("wait 0.1");
        Harness.Do("tap WelcomeOkButton");
        Harness.Do("tap DailyOkButton");
        // While offline, the purchase's save fails: the disconnected pop-up opens and time stops
        // at 0.
        Harness.Do("offline");
        Harness.Do("tap BuyTicketButton");
        Harness.Do("tap TicketYesButton");
        Harness.Do("wait 0.1");
        Assert.Contains("[PopUp(Clone)/DisconnectedPanel]", Harness.Shown());
        Assert.Equal(0f, Time.timeScale);
        // Retrying while still offline keeps the pop-up open.
        Harness.Do("tap TryAgainButton");
        Harness.Do("wait 0.1");
        Assert.Contains("DisconnectedPanel", Harness.Shown());

        Harness.Do("online");
        // Back online, the retry completes the purchase of one ticket, taking 10 to 11, closes the
        // pop-up and restores time.
        Harness.Do("tap TryAgainButton");
        Harness.Do("wait 0.1");
        Assert.DoesNotContain("DisconnectedPanel", Harness.Shown());
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("11", Harness.Saved("PlayerEventTickets"));
        // Two saves at once: the first still sends its own statistics once its user data is saved.
        PlayerManager.Instance.playFab.UpdatePlayerData(gold: 1234, shield: 2);
        PlayerManager.Instance.playFab.UpdatePlayerData(shield: 3);
        Harness.Do("wait 0.1");
        // The first save's gold reaches the statistics even though the second save started before
        // the first ended.
        Assert.Equal(1234, Harness.Stat("PlayerGold"));

        bool yes = false;
        // The confirmation pop-up shows its message and runs the yes callback when its button is
        // tapped.
        PopUpManager.Instance.OpenPopUp(PopUp.CONFIRMATION, "Pasti?", "Teruskan?", () => yes = true, null);
        Assert.Contains("PopUpPanel/MessageText: Teruskan?", Harness.Shown());
        Harness.Do("tap PopUpYesButton");
        Assert.True(yes);
        PopUpManager.Instance.OpenPopUp(PopUp.RATEUS);
        Harness.Do("tap RateButton");
        Assert.Contains("OpenURL market://details?id=com.example.wheelgame", Harness.Log());

        // While offline, Play spends no ticket, and giving up on the failed save returns the
        // player to mainmenu with time running.
        Harness.Do("offline");
        Harness.Do("tap PlayButton");
        Harness.Do("wait 0.1");
        Assert.Equal(11, Inventory.Instance.SavedTicket);
        Harness.Do("tap GiveUpButton");
        Harness.Do("online");
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);

        InternetChecker checker = GameObject.Find("SceneController").GetComponent<InternetChecker>();
        List<INTERNET_STATUS> seen = new List<INTERNET_STATUS>();
        // Every status change is recorded so that the first and last ones can be checked.
        checker.OnInternetCheckerStatus += (sender, e) => seen.Add(e.EventType);

        // A local listener answers the first request only after 1.5 seconds, so CHECKING is raised
        // before INTERNET_AVAILABLE.
        int port = FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            Thread.Sleep(1500);
            context.Response.StatusCode = 200;
            context.Response.Close();
        });
        checker.checkInternetConnectivityWithIP("http://127.0.0.1:" + port + "/");
        // Twenty-five seconds of game time leave room for the check to finish, and while the
        // request runs the frames take real time.
        Harness.Do("wait 25");
        listener.Stop();
        Assert.Equal(INTERNET_STATUS.CHECKING, seen[0]);
        Assert.Equal(INTERNET_STATUS.INTERNET_AVAILABLE, seen[seen.Count - 1]);

        // A port that was just freed has no listener, so the connection is refused and the check
        // ends with INTERNET_UNAVAILABLE.
        checker.checkInternetConnectivityWithIP("http://127.0.0.1:" + FreePort() + "/");
        Harness.Do("wait 25");
        Assert.Equal(INTERNET_STATUS.INTERNET_UNAVAILABLE, seen[seen.Count - 1]);
    }

    /// <summary>
    /// Binding port 0 lets the system pick a free port, which is released at once for the caller;
    /// another process could take it in between.
    /// </summary>
    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    [Fact]
    public void Job24_GoingToTheBackgroundSchedulesNotificationsAndPushStarts()
    {
        Harness.Start("EventScene");
        // Starting EventScene sets the OneSignal opened handler and logs that push has started.
        Assert.NotNull(OneSignal.OpenedHandler);
        Assert.Contains("[push] OneSignal started", Harness.Log());
        Inventory.Instance.SavedGold = 50000;
        // Pausing schedules notifications 0, 1, 2 and 100, and the last one quotes the gold with a
        // thousands separator.
        Harness.Do("pause");
        Assert.Equal(new int[] { 0, 1, 2, 100 }, LocalNotification.Scheduled.ConvertAll(e => e.Id).ToArray());
        Assert.Contains("50,000", LocalNotification.Scheduled.Find(e => e.Id == 100).Message);
    }
}
