// The EventScene (build index 4) as the editor holds it: the event menu with EventManager and NavigationManager on one
// object (its animator plays "ShowPrize" and sends LoadAssets for the bundled banners), the balances, the play button
// holding EventTimer, the prize carousel, ticket buying in the notification panel (children indexed 1-3), the seven-day
// calendar and its daily pop-up, the welcome panel, the missions list, the mall, the sound toggles and the way back.
using UnityEngine;
using UnityEngine.UI;

public static class EventScene
{
    public static void Create()
    {
        GameObject canvas = Build.Go(null, "Canvas");
        Build.Image(canvas, "Background");
        Image banner = Build.Image(canvas, "EventBanner");
        GameObject hud = Build.Go(canvas, "UIPanel");
        Text coins = Build.Text(hud, "CoinText");
        Text shields = Build.Text(hud, "ShieldText");
        Text iq = Build.Text(hud, "IQText");
        Text tickets = Build.Text(hud, "TicketText");

        GameObject menu = Build.Go(canvas, "EventMenu");
        Button play = Build.Button(menu, "PlayButton", null, "Main");
        play.interactable = false;
        EventTimer timer = Build.Text(play.gameObject, "TimerText").gameObject.AddComponent<EventTimer>();
        timer.timerText = timer.GetComponent<Text>();
        timer.menangText = Build.Text(play.gameObject, "MenangText", "Menangi hadiah utama acara!").gameObject;

        PrizeCarousel carousel = Build.Add<PrizeCarousel>(menu, "PrizeCarousel");
        carousel.prizeImage = Build.Image(carousel.gameObject, "PrizeImage");
        carousel.prizeText = Build.Text(carousel.gameObject, "PrizeText");
        Build.Animator(carousel.gameObject, new RuntimeAnimatorController("PrizeCarousel", "Prize")
            .State("Prize", 3f, "Prize").Event("Prize", "SwitchPrize", null, 3f));

        GameObject[] dailyShadows = Calendar(menu);

        GameObject prize = Build.Panel(canvas, "PrizePanel", false);
        Build.Text(prize, "TitleText", "Hadiah Utama Acara");
        Image prizeBanner = Build.Image(prize, "EventPrizeBanner");
        Build.Button(prize, "PrizeCloseButton", () => prize.SetActive(false), "X");

        GameObject welcome = Build.Panel(canvas, "WelcomePanel", false);
        Build.Text(welcome, "TitleText", "Selamat Datang ke Karnival!");
        Build.Text(welcome, "MessageText", "Anda menerima 10 tiket percuma. Satu tiket untuk satu pusingan.");
        Build.Button(welcome, "WelcomeOkButton", () => welcome.SetActive(false), "OK");

        GameObject daily = Build.Panel(canvas, "DailyEngagementPanel", false);
        GameObject dailyImage = Build.Image(daily, "PanelImage").gameObject;
        RewardImage(dailyImage, "TopRewardImage");
        Build.Text(Build.Panel(dailyImage, "MessagePanel"), "MessageText");
        RewardImage(dailyImage, "BottomRewardImage");
        GameObject[] popShadows = Calendar(dailyImage);
        Build.Button(dailyImage, "DailyOkButton", () => daily.SetActive(false), "Tuntut");

        // Child order as EventManager indexes it: 1 ticket purchase, 2 too few coins, 3 no tickets left.
        GameObject notification = Build.Go(canvas, "NotificationUI", false);
        Build.Image(notification, "DimImage");
        GameObject purchase = Build.Panel(notification, "PurchaseTicketPanel", false);
        GameObject poor = Build.Panel(notification, "InsufficientMoneyPanel", false);
        GameObject none = Build.Panel(notification, "NoTicketPanel", false);

        GameObject root = Build.Go(null, "EventManager");
        NavigationManager nav = root.AddComponent<NavigationManager>();
        EventManager events = root.AddComponent<EventManager>();
        Build.Animator(root, new RuntimeAnimatorController("EventMenu", "Enter")
            .State("Enter", 0f, "Idle").Event("Enter", "LoadAssets")
            .Bool("ShowPrize", true, "ShowPrize", "Idle").State("ShowPrize", 1f, "PrizeShown")
            .Change("ShowPrize", go => prize.SetActive(true)));

        play.onClick.AddPersistentListener(events.PlayEvent);
        Build.Button(hud, "BuyTicketButton", events.PurchaseTicket, "+");
        Build.Button(menu, "MallButton", events.OpenMall, "Mall");
        Build.Missions(canvas, Build.Go(null, "Templates", false), Build.Button(menu, "MissionButton", null, "Misi"));
        Build.Button(canvas, "BackButton", () => nav.Back("Event"), "<");
        Build.SoundToggles(menu, nav);

        Build.Text(purchase, "TitleText", "Beli Tiket");
        Build.Button(purchase, "MinusButton", () => events.ChangeTicketAmount(-1), "-");
        events.ticketInputField = Build.Input(purchase, "TicketInputField", events.ChangeTicketAmount);
        Build.Button(purchase, "PlusButton", () => events.ChangeTicketAmount(1), "+");
        events.priceText = Build.Text(purchase, "PriceText");
        events.ticketYesBtn = Build.Button(purchase, "TicketYesButton", events.PurchaseTicket, "Beli");
        Build.Button(purchase, "TicketNoButton", () => notification.SetActive(false), "Batal");
        GameObject poorMessage = Build.Panel(poor, "MessagePanel");
        Build.Text(poorMessage, "TitleText");
        Build.Text(poorMessage, "MessageText");
        Build.Button(poor, "InsufficientOkButton", () => notification.SetActive(false), "OK");
        Build.Text(none, "MessageText", "Tiket anda sudah habis! Beli tiket untuk terus bermain.");
        Build.Button(none, "NoTicketOkButton", () => notification.SetActive(false), "OK");

        nav.gameModeUI = menu;
        nav.notificationUI = notification;
        events.dailyEngagementPanel = daily;
        events.welcomePanel = welcome;
        events.prizeAnim = root.GetComponent<Animator>();
        events.prizeCarousel = carousel;
        events.coinText = coins;
        events.shieldText = shields;
        events.iqText = iq;
        events.ticketText = tickets;
        events.ticketPrice = 1000;
        events.BundledImgs = new Image[] { banner, prizeBanner };
        events.dailyShadows = dailyShadows;
        events.popShadows = popShadows;
        events.dailyRewardSprites = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            events.dailyRewardSprites[i] = Build.Sprite(EventManager.eventCalendar[i].rewards[0].name);
        }
    }

    // The seven calendar days; each day's shadow (shown once claimed) is returned in day order.
    static GameObject[] Calendar(GameObject parent)
    {
        GameObject calendar = Build.Go(parent, "Calendar");
        GameObject[] shadows = new GameObject[EventManager.eventCalendar.Length];
        for (int i = 0; i < shadows.Length; i++)
        {
            GameObject day = Build.Image(calendar, "Day" + (i + 1)).gameObject;
            Build.Text(day, "DayText", "Hari " + (i + 1));
            shadows[i] = Build.Text(day, "Shadow", "Dituntut", false).gameObject;
        }
        return shadows;
    }

    static void RewardImage(GameObject parent, string name)
    {
        GameObject frame = Build.Image(Build.Image(parent, name).gameObject, "RewardFrameImage").gameObject;
        Build.Image(frame, "RewardImage");
        Build.Text(frame, "RewardText");
    }
}
