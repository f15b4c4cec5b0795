// Job 15 of JOBS.md, log-in and account, from mainmenu: guest, Facebook and email log-ins, register, forgot password,
// link Facebook, the profile, log out; and the rules it rests on: email errors, the merge of a returning player's
// saved data (categories by version), the ad quota tier by campaign IQ.
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AccountJobTests
{
    /// <summary>
    /// Reads the active scene's name, which the tests use to tell whether a log-in moved on to
    /// GameModeScene or stayed on mainmenu.
    /// </summary>
    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Fills in and submits the email log-in dialog, then waits a tenth of a second so the reply is
    /// handled before the caller asserts; it checks no outcome, so both failing and succeeding
    /// log-ins use it.
    /// </summary>
    static void LogInByEmail(string email, string password)
    {
        Harness.Do("tap EmailButton");
        Harness.Do("type EmailInputField " + email);
        Harness.Do("type PasswordInputField " + password);
        Harness.Do("tap EmailLoginButton");
        Harness.Do("wait 0.1");
    }

    // Saved user data as the game stores it (the anti-cheat prefs' raw form, which is the value's text).
    static UserDataRecord Saved(object value)
    {
        // ToString turns 7 into "7" and leaves a string unchanged, so numbers, dates and JSON all
        // arrive as the text the loader parses.
        return new UserDataRecord { Value = value.ToString() };
    }

    [Fact]
    public void Job15_GuestFacebookAndEmailLogInsLinkProfileAndLogOut()
    {
        // One guest account is followed through its whole life: created by guest play, linked to
        // Facebook, named through the profile dialog, then found again by a Facebook log-in.
        Harness.Start("mainmenu");
        Harness.Do("tap GuestButton");
        Harness.Do("tap GuestPlayButton");
        Harness.Do("wait 0.1");
        Assert.Equal("GameModeScene", Scene());
        PlayFabAccount guest = PlayFabServer.Current;
        // The new account is keyed by the device identifier, starts with 5000 gold and has the
        // newly-created flag set to "1".
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, guest.DeviceId);
        Assert.Equal(5000, guest.Statistics["PlayerGold"]);
        Assert.Equal("1", guest.GetData("NewlyCreatedAccount"));
        // Equal raw values show that the locally held categories state was uploaded unchanged when
        // the account was created.
        Assert.Equal(ObscuredPrefs.GetRawValue("CategoriesState"), guest.GetData("CategoriesState"));

        Harness.Do("tap SettingsButton");
        Harness.Do("tap LinkFacebookButton");
        Harness.Do("wait 0.1");
        Assert.Equal(AccessToken.CurrentAccessToken.TokenString, guest.FacebookToken);
        // Linking moves the account from the device id to the Facebook token, leaving DeviceId
        // null; until a profile is saved, the display name is a default that begins with Pemain.
        Assert.Null(guest.DeviceId);
        Assert.StartsWith("Pemain ", guest.DisplayName);
        Harness.Do("type CreateProfileNameInputField Siti Aminah");
        Harness.Do("tap CreateProfileFemaleButton");
        Harness.Do("tap CreateProfileSaveButton");
        Harness.Do("wait 0.1");
        Assert.Equal("Siti Aminah", guest.DisplayName);
        Assert.Equal("1", guest.GetData("PlayerGender"));
        // Saving the profile stores the typed name and gender "1" for the female button, and sets
        // the newly-created flag to "0".
        Assert.Equal("0", guest.GetData("NewlyCreatedAccount"));

        Harness.Do("tap LogOutButton");
        Harness.Do("wait 0.1");
        Assert.Equal("mainmenu", Scene());
        Assert.False(FB.IsLoggedIn);
        Harness.Do("tap FacebookButton");
        Harness.Do("wait 0.1");
        Assert.Equal("GameModeScene", Scene());
        // Same rather than Equal: the Facebook log-in must resolve to the very account object made
        // by guest play, so no second account exists yet.
        Assert.Same(guest, PlayFabServer.Current);
        Harness.Do("tap SettingsButton");
        // The settings field shows the name read back from that account, not from the dialog just
        // closed.
        Assert.Contains("ProfileNameInputField/Text: Siti Aminah", Harness.Shown());

        Harness.Do("tap LogOutButton");
        Harness.Do("wait 0.1");
        Harness.Do("tap EmailButton");
        Harness.Do("tap OpenRegisterButton");
        Harness.Do("type RegisterEmailInputField ali@example.com");
        Harness.Do("type RegisterPasswordInputField rahsia123");
        Harness.Do("type DisplayNameInputField AliAbu");
        Harness.Do("tap SubmitRegisterButton");
        Harness.Do("wait 0.1");
        Assert.Equal("GameModeScene", Scene());
        Assert.Equal("ali@example.com", PlayFabServer.Current.Email);
        Assert.Equal("AliAbu", PlayerManager.Instance.playerData.Name);
        // Registering adds a second account beside the linked one, and the registered display name
        // lands in the local player data.
        Assert.Equal(2, PlayFabServer.Accounts.Count);
    }

    [Fact]
    public void Job15_TakenEmailWrongPasswordAndUnknownRecoveryEmailSaySo()
    {
        Harness.Start("mainmenu");
        // This seeded account holds the address that the registration below retries in upper case.
        PlayFabServer.CreateAccount(email: "ali@example.com", password: "rahsia123");
        Harness.Do("tap EmailButton");
        Harness.Do("tap OpenRegisterButton");
        Harness.Do("type RegisterEmailInputField ALI@example.com");
        Harness.Do("type RegisterPasswordInputField lain456");
        Harness.Do("tap SubmitRegisterButton");
        Harness.Do("wait 0.1");
        // The address differs only in letter case, yet it is refused as taken and no account is
        // added.
        Assert.Contains("Emel ini telah diguna. Sila cuba emel lain!", Harness.Shown());
        Assert.Single(PlayFabServer.Accounts);
        Harness.Do("tap ErrorOkButton");
        Harness.Do("tap RegisterCloseButton");

        // A wrong password leaves the player on mainmenu with no current account, and the notice
        // expected here is the connection message.
        LogInByEmail("ali@example.com", "salah");
        Assert.Equal("mainmenu", Scene());
        Assert.Null(PlayFabServer.Current);
        Assert.Contains("NotificationSubText: Sila menyemak bekalan internet anda", Harness.Shown());
        Harness.Do("tap ErrorOkButton");

        Harness.Do("tap EmailButton");
        Harness.Do("tap ForgotPasswordButton");
        // An unregistered recovery address gets the not-registered error, and then the registered
        // one gets the check-your-email message.
        Harness.Do("type ForgotEmailInputField tiada@example.com");
        Harness.Do("tap SendRecoveryButton");
        Harness.Do("wait 0.1");
        Assert.Contains("Emel ini tidak berdaftar!", Harness.Shown());
        Harness.Do("tap ErrorOkButton");
        Harness.Do("type ForgotEmailInputField ali@example.com");
        Harness.Do("tap SendRecoveryButton");
        Harness.Do("wait 0.1");
        Assert.Contains("Sila semak emel anda untuk menetapkan semula kata laluan.", Harness.Shown());
    }

    [Fact]
    public void Job15_ReturningPlayerMergesSavedDataAndCategoriesByVersion()
    {
        Harness.Start("mainmenu");
        // The saved categories, marked version 0, hold Silver unlocked, Golden at a cost of 9000
        // and a Lama category; the second account below holds the same list marked version 1.
        string saved = "{\"categories\":[{\"Name\":\"Silver\",\"Unlocked\":1,\"PurchaseCost\":3000},"
            + "{\"Name\":\"Golden\",\"Unlocked\":0,\"PurchaseCost\":9000},{\"Name\":\"Lama\",\"Unlocked\":1,\"PurchaseCost\":0}],\"version\":0}";
        PlayFabAccount older = PlayFabServer.CreateAccount(email: "lama@example.com", password: "x", displayName: "Pak Lama");
        older.Data["CategoriesState"] = Saved(saved);
        older.Data["NumberOfShields"] = Saved(7);
        older.Data["PlayerEventTickets"] = Saved(4);
        older.Data["Achievements"] = Saved("{\"achievements\":[{\"ID\":\"M007\",\"Category\":\"MissionSpins\",\"Goal\":50,\"Progress\":12}],\"version\":1}");
        older.Data["PlayerDailyBonusTime"] = Saved("01/02/2030 08:00:00");
        // Gold comes from the statistics; shields, tickets, achievements and the bonus time come
        // from user data, each stored as text.
        older.Statistics["PlayerGold"] = 12345;
        PlayFabAccount current = PlayFabServer.CreateAccount(email: "baru@example.com", password: "x");
        UserDataRecord sameVersion = Saved(saved.Replace("\"version\":0", "\"version\":1"));
        current.Data["CategoriesState"] = sameVersion;

        LogInByEmail("lama@example.com", "x");
        string shown = Harness.Shown();
        // Gold is shown with a thousands separator, so 12345 becomes 12,345.
        Assert.Contains("CoinText: 12,345", shown);
        Assert.Contains("ShieldText: 7", shown);
        Assert.Contains("TicketText: 4", shown);
        PlayerData data = PlayerManager.Instance.playerData;
        Assert.Equal("Pak Lama", data.Name);
        Assert.Equal(12, data.AchievementList.achievements.Single(a => a.ID == "M007").Progress);
        Assert.Equal("01/02/2030 08:00:00", (string)data.DailyBonusTime);
        // Version 0 is behind the game's version 1, so the list is rebuilt from the game's six
        // categories; Silver and Golden are expected to keep their saved Unlocked 1 and cost 9000,
        // matched by name, while Lama, which the game lacks, is dropped.
        Assert.Equal(1, data.CategoryList.version);
        Assert.Equal(new[] { "Bronze", "Silver", "Golden", "Crystal", "Diamond", "Makanan" }, data.CategoryList.categories.Select(c => c.Name));
        Assert.Equal(1, data.CategoryList.categories[1].Unlocked);
        Assert.Equal(9000, data.CategoryList.categories[2].PurchaseCost);
        // The merged state is written back, so the account now holds the same raw value as the
        // local prefs.
        Assert.Equal(ObscuredPrefs.GetRawValue("CategoriesState"), older.GetData("CategoriesState"));

        // Loading mainmenu directly lets the second log-in start without a log-out.
        Harness.Do("load mainmenu");
        LogInByEmail("baru@example.com", "x");
        // At the same version the saved list is used as it is, Lama included, and the account's
        // record is not rewritten: it still equals the seeded value.
        Assert.Equal(new[] { "Silver", "Golden", "Lama" }, PlayerManager.Instance.playerData.CategoryList.categories.Select(c => c.Name));
        Assert.Equal(sameVersion.Value, current.GetData("CategoriesState"));
    }

    [Fact]
    public void Job15_ReturningGuestKeepsMissionProgress()
    {
        // The game type and round state are static, so they are reset before the single spin that
        // M007 counts.
        Category.gameType = 0;
        Harness.ClearRound();
        Harness.Start("GameModeScene");
        Harness.Do("wait 1");
        Harness.Do("tap KarnivalRodaKayaButton");
        Harness.Do("tap Bronze");
        Harness.Do("wait 3");
        Harness.Do("tap SpinButton");
        Harness.Do("wait 8");
        Harness.Do("tap BackButton");
        Harness.Do("wait 1");
        // Two rounds of log-out and guest log-in, so the progress must survive a repeated return,
        // not only the first one.
        for (int i = 0; i < 2; i++)
        {
            Harness.Do("tap SettingsButton");
            Harness.Do("tap LogOutButton");
            Harness.Do("wait 0.5");
            Harness.Do("tap GuestButton");
            Harness.Do("tap GuestPlayButton");
            Harness.Do("wait 1");
            // One spin was made, so the spin mission must read 1 after every return.
            Assert.Equal(1, MissionCenter.GetCurrentProgress("M007"));
        }
    }

    [Fact]
    public void Job15_CampaignIQSetsTheAdQuotaTier()
    {
        // startAdsQuota is static, so the finally block puts back 3 even when an assertion fails,
        // which keeps later tests unaffected.
        try
        {
            Harness.Start("mainmenu");
            // Each pair is a campaign IQ and its expected starting ad quota: 499999 gives 8,
            // 500000 gives 5 and 2000000 gives 3, so 500000 is the first IQ of the middle tier.
            int[][] tiers = { new[] { 499999, 8 }, new[] { 500000, 5 }, new[] { 2000000, 3 } };
            foreach (int[] tier in tiers)
            {
                PlayFabAccount account = PlayFabServer.CreateAccount(email: tier[0] + "@example.com", password: "x");
                // Each account gets a saved gender, as a player with a finished profile has.
                account.Data["PlayerGender"] = new UserDataRecord { Value = "0" };
                account.Statistics["PlayerCampaignIQ"] = tier[0];
                LogInByEmail(tier[0] + "@example.com", "x");
                Assert.Equal(tier[1], PlayerManager.startAdsQuota);
                Harness.Do("load mainmenu");
            }
            // A guest at 3000000 IQ is checked through the quota left in the player data after
            // logging out, which must be 2.
            PlayFabAccount guest = PlayFabServer.CreateAccount(deviceId: SystemInfo.deviceUniqueIdentifier);
            guest.Data["PlayerGender"] = new UserDataRecord { Value = "0" };
            guest.Statistics["PlayerCampaignIQ"] = 3000000;
            Harness.Do("tap GuestButton");
            Harness.Do("tap GuestPlayButton");
            Harness.Do("wait 0.1");
            Harness.Do("tap SettingsButton");
            Harness.Do("tap LogOutButton");
            Assert.Equal(2, PlayerManager.Instance.playerData.WatchAdsQuota);
        }
        finally
        {
            PlayerManager.startAdsQuota = 3;
        }
    }
}
