// The GameModeScene (build index 2) as the editor holds it: the game-mode menu with NavigationManager (mode buttons,
// the category list of ScrollRectController, the unlock and shield-purchase dialogs, settings with its profile, sound
// and leaderboard panels, the store, exit, tutorial, create-profile and Facebook panels), GameModeManager's balances,
// EventTimer on the event button, MissionCenter, the store (Purchaser, IAPScrollRect), the daily bonus wheel
// (DailyBonusManager, BonusPointer), the reel bonus (testDailyBonus), the in-house ad (IHAdManager) and
// InterstitialPopUp. Prefab-like templates (category button, mission row, store cards) sit under the inactive
// "Templates" root.
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

public static class GameModeScene
{
    public static void Create()
    {
        Build.Add<Camera>(null, "Main Camera").gameObject.tag = "MainCamera";
        GameObject canvas = Build.Go(null, "Canvas");
        Build.Image(canvas, "Background");
        GameObject templates = Build.Go(null, "Templates", false);
        NavigationManager nav = Build.Add<NavigationManager>(null, "NavigationManager");
        GameModeManager info = Build.Add<GameModeManager>(null, "GameModeManager");

        // Balances, settings and store entry on the top bar.
        GameObject top = Build.Go(canvas, "TopBar");
        info.coinText = Build.Text(Self(top, "CoinButton", nav.OpenPanels).gameObject, "CoinText");
        info.shieldText = Build.Text(Build.Button(top, "ShieldButton", nav.PurchaseShield).gameObject, "ShieldText");
        info.iqText = Build.Text(top, "IQText");
        info.ticketText = Build.Text(top, "TicketText");
        nav.tipsText = Build.Text(canvas, "TipsText");
        nav.backButton = Build.Button(canvas, "ExitButton", () => nav.Back("Gamemode")).image;
        nav.backSprite = Build.Sprite("BackButton");
        nav.exitSprite = nav.backButton.sprite = Build.Sprite("ExitButton");

        // The three mode buttons, and the regular mode's category list.
        GameObject modes = Build.Go(canvas, "GameModeUI");
        GameObject categories = Build.Panel(canvas, "CategoryPanel", false);
        Build.Button(modes, "KarnivalRodaKayaButton", () => nav.SelectMenu(categories), "Karnival Roda Kaya");
        Button eventButton = Build.Button(modes, "AcaraInstimewaButton", nav.EnterEvent, "Acara Istimewa");
        eventButton.interactable = false;
        EventTimer timer = Build.Add<EventTimer>(eventButton.gameObject, "EventTimer");
        timer.timerText = Build.Text(timer.gameObject, "TimerText");
        timer.menangText = Build.Text(timer.gameObject, "MenangText", "Menang hadiah menarik!").gameObject;
        ScrollRectController scroll = Build.Add<ScrollRectController>(categories, "CategoryScrollView");
        scroll.content = Build.Go(scroll.gameObject, "Content").transform;
        scroll.navigationManager = nav;
        Button categoryButton = Build.Button(templates, "CategoryButton");
        Build.Text(categoryButton.gameObject, "NameText");
        Build.Text(Build.Image(categoryButton.gameObject, "LockImage", Build.Sprite("Lock")).gameObject, "CostText");
        scroll.categoryButton = categoryButton.gameObject;
        nav.scrollRectController = scroll;
        nav.gameModeUI = modes;

        // Unlocking a category: child 1 offers it, child 2 says how many coins it needs.
        GameObject notification = Build.Panel(canvas, "CategoryNotificationPanel", false);
        Build.Button(notification, "NotificationCloseButton", () => notification.SetActive(false));
        GameObject unlock = Build.Panel(notification, "UnlockCategoryPanel", false);
        Build.Text(unlock, "TitleText");
        Build.Text(Build.Go(unlock, "CoinPanel"), "CoinsText");
        Button unlockYes = Build.Button(unlock, "UnlockYesButton", nav.PurchaseCategory, "Buka");
        unlockYes.onClick.AddPersistentListener(() => notification.SetActive(false));
        unlockYes.onClick.AddPersistentListener(info.updateInfo);
        Build.Button(unlock, "UnlockNoButton", () => notification.SetActive(false), "Batal");
        GameObject poor = Build.Panel(notification, "InsufficientMoneyPanel", false);
        Build.Text(Build.Go(poor, "MessagePanel"), "MessageText");
        Build.Button(poor, "InsufficientOkButton", () => notification.SetActive(false), "OK");
        nav.notificationUI = notification;

        // Shields for coins: child 1 the amount, child 2 too few coins.
        GameObject shieldMenu = Build.Panel(canvas, "ShieldPurchaseDialog", false);
        Build.Button(shieldMenu, "ShieldCloseButton", () => shieldMenu.SetActive(false));
        GameObject buy = Build.Panel(shieldMenu, "BuyShieldPanel", false);
        nav.shieldInputField = Build.Input(buy, "ShieldInputField", nav.ChangeShieldAmount);
        Build.Button(buy, "MinusButton", () => nav.ChangeShieldAmount(-1), "-");
        Build.Button(buy, "PlusButton", () => nav.ChangeShieldAmount(1), "+");
        nav.priceText = Build.Text(buy, "PriceText");
        nav.buyShieldYesBtn = Build.Button(buy, "BuyShieldYesButton", nav.PurchaseShield, "Beli");
        Build.Button(buy, "BuyShieldNoButton", () => shieldMenu.SetActive(false), "Batal");
        GameObject shieldPoor = Build.Panel(shieldMenu, "InsufficientMoneyPanel", false);
        GameObject shieldMessage = Build.Go(shieldPoor, "MessagePanel");
        Build.Text(shieldMessage, "TitleText");
        Build.Text(shieldMessage, "MessageText");
        Build.Button(shieldPoor, "ShieldOkButton", () => shieldMenu.SetActive(false), "OK");
        nav.shieldMenu = shieldMenu;
        nav.shieldPrice = 1000;

        // Settings: the profile, sound and leaderboard panels under it; the store beside it.
        GameObject settings = Build.Panel(canvas, "SettingsPanel", false);
        foreach (string tab in new[] { "ProfileButton", "SoundOptionButton", "LeaderBoardOptionButton", "StoreOptionButton" })
        {
            Self(settings, tab, nav.SwitchPanel);
        }
        nav.clickedBoxImage = Build.Image(settings, "ClickedBoxImage").gameObject;
        Self(settings, "CloseButton", nav.SwitchPanel).onClick.AddPersistentListener(() => settings.SetActive(false));
        Build.Button(settings, "MoreInfoButton", nav.MoreInfo, "Info Lanjut");
        GameObject profile = Build.Panel(settings, "ProfilePanel", false);
        LoginManager profileForm = ProfileForm(profile, "Profile");
        Build.Button(profile, "ProfileSaveButton", profileForm.SaveProfile, "Simpan");
        Build.Button(profile, "LinkFacebookButton", profileForm.LinkFacebook, "Sambung Facebook");
        Build.Button(profile, "InviteButton", nav.fbInvite, "Jemput Kawan");
        Build.Button(profile, "ScreenshotButton", nav.takeScreenshot, "Kongsi Screenshot");
        Build.Button(profile, "LogOutButton", nav.LogOut, "Log Keluar");
        GameObject sound = Build.Panel(settings, "SoundPanel", false);
        Build.SoundToggles(sound, nav);
        GameObject board = Build.Panel(settings, "LeaderboardPanel", false);
        LeaderboardView view = board.AddComponent<LeaderboardView>();
        Build.Button(board, "GoldBoardButton", () => view.ShowBoard("PlayerGold"), "Koin");
        Build.Button(board, "IQBoardButton", () => view.ShowBoard("PlayerCampaignIQ"), "IQ");
        Build.Button(board, "ArchivedBoardButton", () => view.ShowArchived(0), "Arkib");
        Build.Button(board, "OlderBoardButton", () => view.ShowArchived(1), "Arkib Lama");
        view.rows = new LeaderboardRow[5];
        for (int i = 0; i < view.rows.Length; i++)
        {
            view.rows[i] = Row(board, "Row" + i);
        }
        view.playerRow = Row(board, "PlayerRow");
        nav.settingsPanel = settings;
        nav.profilePanel = profile;
        nav.soundPanel = sound;
        nav.leaderboardPanel = board;
        Self(top, "SettingsButton", nav.OpenPanels);

        GameObject store = Build.Panel(canvas, "StorePanel", false);
        Purchaser purchaser = Build.Store(store, true);
        Self(store, "BackButton", nav.OpenPanels, "Kembali");
        Build.Button(store, "RestoreButton", purchaser.RestorePurchases, "Pulihkan Pembelian");
        IAPScrollRect cards = Build.Add<IAPScrollRect>(store, "StoreScrollView");
        cards.storeItems = JsonUtility.FromJson<IAPStoreData>(Resources.Load<TextAsset>("IAPStoreData").text);
        cards.purchaserInstance = purchaser;
        cards.normalCards = Card(templates, "NormalCard");
        cards.bundleCards = Card(templates, "BundleCard");
        Build.Set(cards, "parent", Build.Go(cards.gameObject, "StoreContent").transform);
        Build.Set(cards, "img_separation", 200);
        Build.Set(cards, "lerpTime", 10f);
        Build.Set(cards, "imageDimColor", new Color(0.4f, 0.4f, 0.4f, 1f));
        nav.storePanel = store;

        // The daily bonus wheel: 12 segments of 30 degrees, the pointer a trigger above it, off until a spin.
        GameObject bonus = Build.Panel(canvas, "DailyBonusPanel", false);
        Build.Text(bonus, "TitleText", "Bonus Harian");
        Rigidbody2D wheel = Build.Add<Rigidbody2D>(bonus, "BonusWheel");
        wheel.inertia = 4000f;
        wheel.angularDrag = 1.5f;
        for (int i = 0; i < 12; i++)
        {
            Collider2D part = Build.Add<Collider2D>(wheel.gameObject, "part" + (i + 1).ToString("00"));
            part.arcFrom = i * 30f;
            part.arcTo = i * 30f + 30f;
        }
        Collider2D pin = Build.Add<Collider2D>(bonus, "BonusPointer", false);
        pin.isTrigger = true;
        pin.pointerAngle = 90f;
        BonusPointer pointer = pin.gameObject.AddComponent<BonusPointer>();
        pointer.mainWheel = wheel.gameObject;
        pointer.goldEarned = Build.Text(bonus, "GoldEarnedText");
        pointer.currentGold = Build.Text(bonus, "CurrentGoldText");
        DailyBonusManager daily = Build.Add<DailyBonusManager>(null, "DailyBonusManager");
        Build.Button(bonus, "SpinBonusButton", daily.SpinWheel, "Putar");
        pointer.closeBonus = Build.Button(bonus, "CloseBonusButton", daily.CloseBonus, "Tutup");
        daily.DailyBonus = bonus;
        daily.bonusWheel = wheel;
        daily.bonusPointer = pointer;
        daily.minTorque = 65000f;
        daily.maxTorque = 120000f;

        // The reel bonus: six prizes 40 apart, the last one on top; one wraps over the top past BottomPrize.
        GameObject reelPanel = Build.Panel(canvas, "ReelBonusPanel", false);
        testDailyBonus reel = Build.Add<testDailyBonus>(reelPanel, "Reel");
        string rewards = Resources.Load<TextAsset>("RewardsData").text;
        reel.rewardData = JsonUtility.FromJson<RewardsData>(rewards);
        JsonElement list = JsonDocument.Parse(rewards).RootElement.GetProperty("rewardsList");
        for (int i = 0; i < list.GetArrayLength(); i++)
        {
            Text prize = Build.Text(reel.gameObject, "Prize" + i, list[i].GetProperty("rewardName").GetString());
            prize.transform.localPosition = new Vector3(0f, i == list.GetArrayLength() - 1 ? 120f : 80f - 40f * i, 0f);
        }
        reel.centerPrize = Build.Image(reelPanel, "CenterPrize").transform;
        reel.bottomPrize = Build.Go(reelPanel, "BottomPrize");
        reel.bottomPrize.transform.localPosition = new Vector3(0f, -120f, 0f);
        Build.Button(reelPanel, "ReelCloseButton", () => reelPanel.SetActive(false), "Tutup");

        GameObject bar = Build.Go(canvas, "MenuBar");
        InterstitialPopUp interstitial = bar.AddComponent<InterstitialPopUp>();
        interstitial.random = true;
        interstitial.min = 3;
        interstitial.max = 5;
        // Missions: MissionCenter lays its rows out as its own children.
        Build.Missions(canvas, templates, Build.Button(bar, "MissionButton", interstitial.ShowInterstitial, "Misi"));
        Build.Button(bar, "BonusAdButton", () => AdManager.Instance.ShowRewardedAd("DailyBonus"), "Bonus Percuma");
        Build.Button(bar, "ReelBonusButton", () => reelPanel.SetActive(true), "Bonus Gulung");

        Build.ExitPanel(canvas, nav);

        GameObject tutorial = Build.Panel(canvas, "TutorialPanel", false);
        Build.Text(tutorial, "TutorialText", "Selamat datang! Pilih kategori, putar roda dan teka perkataan untuk mengumpul koin.");
        Build.Button(tutorial, "TutorialCloseButton", () => tutorial.SetActive(false), "OK");
        nav.tutorialPanel = tutorial;

        GameObject create = Build.Panel(canvas, "CreateProfilePanel", false);
        Build.Text(create, "TitleText", "Cipta Profil");
        Build.Button(create, "CreateProfileSaveButton", ProfileForm(create, "CreateProfile").SaveNewProfile, "Simpan");
        nav.createProfilePanel = create;

        nav.fbFailPanel = Closable(canvas, "FBFailPanel");
        nav.messageTxt = Build.Text(nav.fbFailPanel, "MessageText");
        nav.fbInviteSuccess = Closable(canvas, "FBInviteSuccessPanel");
        nav.fbInviteText = Build.Text(nav.fbInviteSuccess, "InviteText");
        nav.screenshotPanel = Closable(canvas, "ScreenshotPanel");
        nav.screenshot = Build.Image(nav.screenshotPanel, "ScreenshotImage");
        nav.shareMsg = Build.Input(nav.screenshotPanel, "ShareMessageInputField");
        Build.Button(nav.screenshotPanel, "ShareButton", nav.FBShare, "Kongsi");

        Button ad = Build.Button(canvas, "InHouseAdImage");
        IHAdManager house = ad.gameObject.AddComponent<IHAdManager>();
        house.inHouseImage = ad.image;
        house.spawnChance = 30f;
        ad.onClick.AddPersistentListener(house.OpenStore);
        Build.Button(ad.gameObject, "InHouseAdCloseButton", house.CloseIHAd, "X");
    }

    // A button whose handler takes the button itself (the inspector passes it as the argument).
    static Button Self(GameObject parent, string name, System.Action<Button> handler, string label = null)
    {
        Button button = null;
        button = Build.Button(parent, name, () => handler(button), label);
        return button;
    }

    static GameObject Closable(GameObject parent, string name)
    {
        GameObject panel = Build.Panel(parent, name, false);
        Build.Button(panel, name + "OkButton", () => panel.SetActive(false), "OK");
        return panel;
    }

    static LeaderboardRow Row(GameObject parent, string name)
    {
        LeaderboardRow row = Build.Add<LeaderboardRow>(parent, name);
        row.rankingImg = Build.Image(row.gameObject, "RankingImage");
        row.profilePic = Build.Image(row.gameObject, "ProfilePic");
        row.rankingText = Build.Text(row.gameObject, "RankingText");
        row.nameText = Build.Text(row.gameObject, "NameText");
        row.scoreText = Build.Text(row.gameObject, "ScoreText");
        return row;
    }

    static GameObject Card(GameObject parent, string name)
    {
        Button card = Build.Button(parent, name);
        Build.Text(card.gameObject, "PriceTag");
        Build.Image(card.gameObject, "CardImage");
        Build.Text(Build.Go(card.gameObject, "CardTitle"), "TitleText");
        return card.gameObject;
    }

    // A profile form (name, contact email, phone, gender, avatar) that LoginManager fills when it opens and saves.
    static LoginManager ProfileForm(GameObject panel, string prefix)
    {
        LoginManager form = panel.AddComponent<LoginManager>();
        form.profileNameInput = Build.Input(panel, prefix + "NameInputField");
        form.contactEmailInput = Build.Input(panel, prefix + "EmailInputField");
        form.profilePhoneInput = Build.Input(panel, prefix + "PhoneInputField");
        form.avatarImage = Build.Image(panel, prefix + "AvatarImage");
        Build.Button(panel, prefix + "AvatarButton", form.NextAvatar, "Tukar Avatar");
        Build.Button(panel, prefix + "MaleButton", () => form.SetGender((int)PlayerGender.MALE), "Lelaki");
        Build.Button(panel, prefix + "FemaleButton", () => form.SetGender((int)PlayerGender.FEMALE), "Perempuan");
        return form;
    }
}
