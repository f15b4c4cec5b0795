// The menu jobs of JOBS.md (12, 13, 14, 16, 17, 18, 19), each driven in GameModeScene through the player as a new
// guest (5,000 coins, the tutorial, create-profile and daily bonus panels up).
using System;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts through Menu, which sets gameType and clears the round's statics itself, so the
/// class needs no cleanup after a test.
/// </summary>
public class MenuJobsTests
{
    /// <summary>
    /// Statics outlive a scene load, so a round or event mode left by another test is cleared
    /// before GameModeScene starts. The half second lets the new guest's panels come up.
    /// </summary>
    static void Menu(int seed = 1)
    {
        Category.gameType = 0;
        Harness.ClearRound();
        Harness.Start("GameModeScene", seed);
        Harness.Do("wait 0.5");
    }

    static string TextOf(string path)
    {
        return Player.FindAny(path).GetComponent<Text>().text;
    }

    // A row laid out at run time (store card, mission row), which share a name: tapped as a finger would.
    static void TapRow(Transform row)
    {
        // onClick.Invoke would run even on a locked button, so the row is first asserted to be
        // interactable. The frame after lets the click's effects show.
        Assert.True(row.GetComponent<Button>().interactable);
        row.GetComponent<Button>().onClick.Invoke();
        Player.Frame();
    }

    [Fact]
    public void Job12_CategoriesUnlockForCoinsOrSayWhatIsMissingAndPlay()
    {
        Menu();
        Assert.Contains("Canvas/TipsText: Tip Emas: ", Harness.Shown());
        // Reseeds Random through the player's seed command just before the category panel opens,
        // so any draw there repeats from run to run.
        Harness.Do("seed 10");
        Harness.Do("tap KarnivalRodaKayaButton");
        string offer = Harness.Shown();
        // Golden stays locked at 15,000 and Bronze has no lock, while the unlock panel offers
        // Silver.
        Assert.Contains("Content/Golden/LockImage/CostText: 15,000", offer);
        Assert.DoesNotContain("Content/Bronze/LockImage", offer);
        Assert.Contains("UnlockCategoryPanel/TitleText: Akses Kategori Silver", offer);
        // Silver costs 3,000: 5,000 − 3,000 = 2,000. The new balance is saved as PlayerGold, and
        // CategoriesState marks Silver as unlocked.
        Harness.Do("tap UnlockYesButton");
        Harness.Do("wait 0.1");
        string bought = Harness.Shown();
        Assert.DoesNotContain("Content/Silver/LockImage", bought);
        Assert.Contains("CoinText: 2,000", bought);
        Assert.Equal(2000, Harness.Stat("PlayerGold"));
        Assert.Contains("{\"Name\":\"Silver\",\"Unlocked\":1", Harness.Saved("CategoriesState"));
        // Golden's 15,000 is more than the 2,000 left, so the tap only reports the amount needed.
        // Silver then opens GameplayScene with Category set.
        Harness.Do("tap Golden");
        Assert.Contains("MessageText: 15,000 koin diperlukan untuk akses kategori ini!", Harness.Shown());
        Harness.Do("tap Silver");
        Assert.Equal("GameplayScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Silver", Category.category);
        Harness.Do("tap BackButton");
        Assert.Equal("GameModeScene", SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("Exception", Harness.Log());
    }

    [Fact]
    public void Job13_ShieldsForCoinsStayAffordableAndSave()
    {
        Menu();
        Harness.Do("tap ShieldButton");
        // Five shields later take all 5,000 coins, so each costs 1,000, and a price of 3,000 means
        // a count of three here.
        Harness.Do("tap PlusButton");
        Harness.Do("tap PlusButton");
        Assert.Contains("BuyShieldPanel/PriceText: 3,000", Harness.Shown());
        // An oversized count does not stay in the field: after 9 and then 3000000, it reads 3.
        Harness.Do("type ShieldInputField 9");
        Harness.Do("type ShieldInputField 3000000");
        Assert.Equal("3", TextOf("ShieldInputField/Text"));
        // Zero and non-digit input both lock the buy button.
        Harness.Do("type ShieldInputField 0");
        Assert.Contains("not interactable", Harness.Do("tap BuyShieldYesButton"));
        Harness.Do("type ShieldInputField abc");
        Assert.Contains("not interactable", Harness.Do("tap BuyShieldYesButton"));
        // Five shields spend every coin. The count and the zero balance are saved, and opening the
        // shield shop again reports too few coins.
        Harness.Do("type ShieldInputField 5");
        Harness.Do("tap BuyShieldYesButton");
        Harness.Do("wait 0.1");
        Assert.Equal("5", TextOf("TopBar/ShieldButton/ShieldText"));
        Assert.Equal("0", TextOf("CoinText"));
        Assert.Equal("5", Harness.Saved("NumberOfShields"));
        Assert.Equal(0, Harness.Stat("PlayerGold"));
        Harness.Do("tap ShieldButton");
        Assert.Contains("MessagePanel/TitleText: Tidak cukup koin!", Harness.Shown());
    }

    [Fact]
    public void Job14_MenuPanelsSoundBackExitAndTheNewPlayersPanels()
    {
        // Seed 2 here; the new guest's first screen shows both the tutorial and the create-profile
        // panel.
        Menu(2);
        string first = Harness.Shown();
        Assert.Contains("[Canvas/TutorialPanel]", first);
        Assert.Contains("[Canvas/CreateProfilePanel]", first);
        // An empty name is refused with an error panel, and the create-profile panel stays open.
        Harness.Do("type CreateProfileNameInputField");
        Harness.Do("tap CreateProfileSaveButton");
        Harness.Do("wait 0.1");
        string refused = Harness.Shown();
        Assert.Contains("NotificationErrorPanel/NotificationSubText: Profil gagal dikemas kini.", refused);
        Assert.Contains("[Canvas/CreateProfilePanel]", refused);
        Harness.Do("tap ErrorOkButton");
        // With a name typed, the save sets the server's display name and stores
        // NewlyCreatedAccount as 0, so the panel does not return.
        Harness.Do("type CreateProfileNameInputField Ali");
        Harness.Do("tap CreateProfileSaveButton");
        Harness.Do("tap TutorialCloseButton");
        Harness.Do("wait 0.1");
        Assert.Equal("Ali", PlayFabServer.Current.DisplayName);
        Assert.Equal("0", PlayFabServer.Current.GetData("NewlyCreatedAccount"));
        Assert.DoesNotContain("Canvas/CreateProfilePanel]", Harness.Shown());

        Harness.Do("tap SettingsButton");
        Assert.Contains("[Canvas/SettingsPanel/ProfilePanel]", Harness.Shown());
        Assert.Contains("http://mobile.publisher.example", Harness.Do("tap MoreInfoButton"));
        // Turning the background music off sets its speaker's volume to 0 and swaps the button's
        // sprite.
        Harness.Do("tap SoundOptionButton");
        Harness.Do("tap BGMButton");
        Assert.Equal(0f, SoundManager.speakerBGM.volume);
        Assert.Equal("BGMOff", Player.FindAny("BGMButton").GetComponent<Image>().sprite.name);
        Harness.Do("tap StoreOptionButton");
        Assert.Contains("[Canvas/StorePanel]", Harness.Shown());
        // Back closes only the store and leaves the settings panel open.
        Harness.Do("tap BackButton");
        string back = Harness.Shown();
        Assert.DoesNotContain("[Canvas/StorePanel]", back);
        Assert.Contains("[Canvas/SettingsPanel/ProfilePanel]", back);
        Harness.Do("tap CloseButton");

        // The special event asks a guest to log in, and declining keeps the player on the menu.
        Harness.Do("tap AcaraInstimewaButton");
        Assert.Contains("PopUpPanel/MessageText: Log masuk untuk menyertai karnival ini.", Harness.Shown());
        Harness.Do("tap PopUpNoButton");
        Assert.Equal("GameModeScene", SceneManager.GetActiveScene().name);

        // The first ExitButton only closes the open category panel. The second, after a reseed so
        // the run repeats, opens the exit panel together with the rate-us popup.
        Harness.Do("tap KarnivalRodaKayaButton");
        Harness.Do("tap ExitButton");
        Assert.DoesNotContain("[Canvas/CategoryPanel]", Harness.Shown());
        Harness.Do("seed 1");
        Harness.Do("tap ExitButton");
        string exit = Harness.Shown();
        Assert.Contains("[Canvas/ExitPanel]", exit);
        Assert.Contains("[PopUp(Clone)/RateUsPanel]", exit);
        Harness.Do("tap ExitYesButton");
        Assert.True(Player.Quitted);
    }

    [Fact]
    public void Job16_MissionsCountForTheGameTypeAndRedeemOnce()
    {
        Menu();
        // Bumps the mission counters directly: one like, one win and one screenshot.
        MissionCenter.UpdateMission("MissionLikes", 1);
        MissionCenter.UpdateMission("MissionWins", 1);
        MissionCenter.UpdateMission("MissionScreenshots", 1);
        Harness.Do("tap MissionButton");
        Transform list = Player.FindAny("MissionList").transform;
        // Rows are built at run time under the same names, so each is found by the title in its
        // NameText. Single fails on none or several.
        Func<string, Transform> row = title => Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i))
            .Single(r => r.Find("NameText").GetComponent<Text>().text == title);
        // The one win counts for Jutawan 1 (1/5) but not for Ilmuwan 1 (0/5). Suka Hati is already
        // complete and offers Tebus.
        Assert.Equal("1/5", row("Jutawan 1").Find("ProgressText").GetComponent<Text>().text);
        Assert.Equal("0/5", row("Ilmuwan 1").Find("ProgressText").GetComponent<Text>().text);
        Assert.Equal("Tebus", row("Suka Hati").Find("ProgressText").GetComponent<Text>().text);

        // Redeeming Suka Hati gives one shield, marks the row Ditebus with its claimed image, and
        // saves Claimed 1 for M018.
        TapRow(row("Suka Hati"));
        Assert.Equal("Ditebus", row("Suka Hati").Find("ProgressText").GetComponent<Text>().text);
        Assert.True(row("Suka Hati").Find("RewardImage/ClaimedImage").gameObject.activeSelf);
        Assert.Equal("1", TextOf("TopBar/ShieldButton/ShieldText"));
        Assert.Equal("1", Harness.Saved("NumberOfShields"));
        Assert.Equal(1, PlayerManager.getAchievementList(Harness.Saved("Achievements")).Single(a => a.ID == "M018").Claimed);
        // Jurugambar, completed by the screenshot, adds 10 event tickets to the count read just
        // before the tap.
        int tickets = Inventory.Instance.SavedTicket;
        TapRow(row("Jurugambar"));
        Assert.Equal((tickets + 10).ToString(), Harness.Saved("PlayerEventTickets"));

        // Reopening the list keeps Suka Hati redeemed and its row locked, so its reward is paid
        // only once.
        Harness.Do("tap MissionButton");
        Assert.False(row("Suka Hati").GetComponent<Button>().interactable);
        Assert.Equal("Ditebus", row("Suka Hati").Find("ProgressText").GetComponent<Text>().text);
    }

    [Fact]
    public void Job17_StoreCardsBuyThroughBilling()
    {
        Menu();
        Harness.Do("tap CoinButton");
        string store = Harness.Shown();
        Assert.Contains("StoreContent/NormalCard(Clone)/CardTitle/TitleText: 100,000 Koin", store);
        Assert.Contains("StoreContent/BundleCard(Clone)/PriceTag: $9.99", store);
        Transform cards = Player.FindAny("StoreContent").transform;
        // Cards are built at run time, and the first card's image is the 100K coin sprite.
        Assert.Equal("Coins100K", cards.GetChild(0).Find("CardImage").GetComponent<Image>().sprite.name);

        // With no purchase approved, billing fails and the 5,000 coins stay. The scene is then
        // reloaded, so the cards have to be found again.
        Harness.Do("tap NormalCard(Clone)");
        Assert.Contains("NotificationErrorPanel/NotificationText: Pembelian Gagal", Harness.Shown());
        Assert.Equal(5000, Inventory.Instance.SavedGold);
        Harness.Do("tap ErrorOkButton");
        Harness.Do("load GameModeScene");
        Harness.Do("tap CoinButton");
        cards = Player.FindAny("StoreContent").transform;

        // After the approved purchase, the cash label counts up. At 0.4 seconds it lies strictly
        // between the old and new balances; a second later it shows 5,000 + 100,000 = 105,000.
        UnityPurchasing.ApproveNextPurchase();
        Harness.Do("tap NormalCard(Clone)");
        Assert.Contains("NotificationCorrectPanel/NotificationText: Pembelian Selesai", Harness.Shown());
        Harness.Do("wait 0.4");
        Assert.InRange(int.Parse(TextOf("CashText").Replace(",", "")), 5001, 104999);
        Harness.Do("wait 1");
        Assert.Equal("105,000", TextOf("CashText"));
        Assert.Equal(105000, Harness.Stat("PlayerGold"));

        UnityPurchasing.ApproveNextPurchase();
        // Buying the sixth card turns on the ultimate shield: the store shows AKTIF, the purchase
        // time is saved and the card locks.
        TapRow(cards.GetChild(5));
        Assert.Equal("AKTIF", TextOf("StorePanel/UIPanel/ShieldPanel/ShieldText"));
        Assert.True(PlayerManager.Instance.playerData.UltimateShieldActivated);
        Assert.NotNull(PlayFabServer.Current.GetData("PlayerUltimateShieldPurchasedTime"));
        Assert.False(cards.GetChild(5).GetComponent<Button>().interactable);
        // Restore prints a RestorePurchases line.
        Assert.Contains("RestorePurchases", Harness.Do("tap RestoreButton"));
    }

    [Fact]
    public void Job18_LeaderboardsRankedArchivedAndThePlayersRank()
    {
        Menu();
        // A second account with 90,000 gold ranks above the guest's 5,000, so the guest's own row
        // shows rank 2.
        PlayFabServer.CreateAccount("another-device", displayName: "Zara").Statistics["PlayerGold"] = 90000;
        Harness.Do("tap SettingsButton");
        Harness.Do("tap LeaderBoardOptionButton");
        Harness.Do("wait 0.1");
        string ranked = Harness.Shown();
        Assert.Contains("Row0/NameText: Zara", ranked);
        Assert.Contains("Row1/ScoreText: 5,000", ranked);
        Assert.Contains("PlayerRow/RankingText: 2", ranked);
        // The archived board empties its rows at once and fills them after the server answers.
        // Older then shows the board before that one.
        Harness.Do("tap ArchivedBoardButton");
        Assert.DoesNotContain("Row0", Harness.Shown());
        Harness.Do("wait 0.1");
        Assert.Contains("Row0/NameText: Danial", Harness.Shown());
        Harness.Do("tap OlderBoardButton");
        Harness.Do("wait 0.1");
        Assert.Contains("Row0/NameText: Aisyah", Harness.Shown());
    }

    [Fact]
    public void Job19_DailyBonusWheelOnceADayAgainAfterAnAdAndTheReel()
    {
        // Prizes of the bonus wheel's 12 segments, 30 degrees each, in segment order from the
        // pointer's angle.
        int[] coins = { 1000, 10000, 2500, 7500, 5000, 1500, 3500, 7500, 3000, 1000, 5000, 1500 };
        Menu(5);
        Rigidbody2D wheel = Player.FindAny("BonusWheel").GetComponent<Rigidbody2D>();
        // Two claims are made: the free daily one, then one after BonusAdButton. After each, the
        // panel closes, and reloading the menu must not bring it back.
        for (int claim = 0; claim < 2; claim++)
        {
            Assert.Contains("[Canvas/DailyBonusPanel]", Harness.Shown());
            int before = Inventory.Instance.SavedGold;
            Harness.Do("tap SpinBonusButton");
            Harness.Do("wait 8");
            // The angle under the pointer at 90 degrees, folded into 0–360 even for a negative or
            // multi-turn rotation. For example, rotation 100 gives ((−10 % 360) + 360) % 360 =
            // 350, which is segment 11 and a prize of 1,500.
            float under = ((90f - wheel.rotation) % 360f + 360f) % 360f;
            int prize = coins[(int)(under / 30f)];
            Assert.Equal("+ " + prize, TextOf("GoldEarnedText"));
            Assert.Equal((before + prize).ToString("n0"), TextOf("CurrentGoldText"));
            Assert.Equal(before + prize, Harness.Stat("PlayerGold"));
            Harness.Do("wait 4");
            Assert.DoesNotContain("DailyBonusPanel]", Harness.Shown());
            Harness.Do("load GameModeScene");
            Harness.Do("wait 0.5");
            Assert.DoesNotContain("DailyBonusPanel]", Harness.Shown());
            // The reload creates a new wheel, so its body is looked up again for the second claim.
            wheel = Player.FindAny("BonusWheel").GetComponent<Rigidbody2D>();
            Harness.Do("tap BonusAdButton");
        }

        Harness.Do("seed 7");   // the reel's draw for seed 7 is its last prize
        Harness.Do("tap ReelBonusButton");
        // Twenty seconds lets the reel stop, and the game logs its position.
        Harness.Do("wait 20");
        Transform reel = Player.FindAny("Reel").transform;
        Assert.Contains("Position of the", Harness.Log());
        // Exactly one reel child sits within 1 unit of y 0, and Assert.Single returns its index,
        // which must be the last child.
        Assert.Equal(reel.childCount - 1, Assert.Single(Enumerable.Range(0, reel.childCount), i => Math.Abs(reel.GetChild(i).localPosition.y) < 1f));
    }
}
