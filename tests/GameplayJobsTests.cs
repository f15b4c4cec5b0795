// Gameplay jobs 1 to 11 (JOBS.md) in GameplayScene, started as the menu would (Category set) for a guest with
// 5,000 coins. Seeds: 5 gives the player the first turn (KERETA in Bronze, HARIMERDEKA in the event's Malaysia),
// 3 the opponent (KUCING). A spin reseeds Random from the clock, so Land stops the wheel where a test needs it and
// seeds Random again, as the physics and the clock would.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test and calls Dispose after it, so each test's Category
/// settings are cleared before the next test runs. Each test sets them again through Harness.Round.
/// </summary>
public class GameplayJobsTests : System.IDisposable
{
    public void Dispose()
    {
        // Clearing both values keeps an event-mode test, which sets gameType 1 and the category
        // "Malaysia", from carrying those settings into the next test.
        Category.category = null;
        Category.gameType = 0;
    }

    // Waits for the spin under way, stops the wheel with segment part under the pointer, seeds Random, and waits
    // for the pointer's read and the wheel's way back.
    static void Land(string part, int seed = 1)
    {
        Rigidbody2D body = Player.FindAny("WheelImage").GetComponent<Rigidbody2D>();
        // Steps frames, at most 1000, until the pointer reports a spin under way that it has not
        // read yet and that is not the first spin. If the limit runs out, the wheel is placed
        // anyway.
        for (int i = 0; i < 1000 && !(RevampedPointer.spinning && !RevampedPointer.hasRead && !RevampedPointer.firstSpin); i++)
        {
            Player.Frame();
        }
        // Segments are named part01 to part24, with part12a in twelfth place. The index is
        // zero-based, so part05 gives 4 and part12a gives 11.
        int segment = part == "part12a" ? 11 : int.Parse(part.Substring(4)) - 1;
        // The velocity is zeroed before the angle is set so that the wheel stands still there. The
        // pointer then reads this segment and not one the wheel would roll on to.
        body.angularVelocity = 0f;
        // Each segment spans 15 degrees, 24 around the wheel, and the segment's centre is turned
        // to 90 degrees. For part05 this gives 90 − (4 × 15 + 7.5) = 22.5.
        body.rotation = 90f - (segment * 15f + 7.5f);
        // Seeding after the wheel is placed makes the draws that follow the read repeat from run
        // to run, such as the opponent's picks or the letter the jackpot keeps.
        Random.InitState(seed);
        Harness.Do("wait 3");
    }

    /// <summary>
    /// Fails at the first name whose tap does not print a line starting with "tapped", for example
    /// a tap the player answers with "not interactable". Later taps then never run against the
    /// wrong screen.
    /// </summary>
    static void Tap(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.StartsWith("tapped", Harness.Do("tap " + name));
        }
    }

    /// <summary>
    /// Reads only the Button's own interactable flag, which the game switches to offer or withhold
    /// a move such as a spin, a letter key or Enter.
    /// </summary>
    static bool Interactable(string name)
    {
        return Player.FindAny(name).GetComponent<Button>().interactable;
    }

    /// <summary>
    /// Index 1 of the players' names is the opponent, which message checks splice into the expected
    /// text.
    /// </summary>
    static string Opponent
    {
        get { return RevampedPlayer.allPlayersName[1]; }
    }

    // A mission's progress in the player data saved on the server.
    static int Mission(string id)
    {
        // Parses the saved Achievements data with the game's own parser. Single fails the test if
        // the ID is missing or appears twice.
        return PlayerManager.getAchievementList(Harness.Saved("Achievements")).Single(a => a.ID == id).Progress;
    }

    [Fact]
    public void Job01_RoundStartsWithPhraseBoardOpponentAndFirstTurn()
    {
        Harness.Round(5, true);
        string shown = Harness.Shown();

        Assert.Equal("HARIMERDEKA", RevampedCreateTiles.word_to_solve);
        // UsedWords records the phrase with its space, while word_to_solve holds it without the
        // space.
        Assert.Contains("HARI MERDEKA", PrefsManager.GetString("UsedWords"));
        // The board always has 36 tiles. Eleven of them carry the phrase's letters, and the space
        // is not counted.
        Assert.Equal(36, Player.FindAny("TilesPanel").transform.childCount);
        Assert.Equal(11, RevampedCreateTiles.spawnedBlock.Count);
        // The show output lists a SolveText line only for a revealed tile. At the start that is
        // just the one H, which gameWord also holds at index 0.
        Assert.Single(Regex.Matches(shown, "SolveText: H\n"));
        Assert.Equal(1, Regex.Matches(shown, "SolveText").Count);
        Assert.Equal("H", InGameController.Instance.gameWord[0]);
        Assert.Contains("Canvas/CategoryText: PERAYAAN", shown);
        Assert.Contains("Canvas/DifficultyText: Sukar", shown);
        Image[] stars = Player.FindAny("StarPanel").GetComponentsInChildren<Image>();
        // The Sukar difficulty shows as three full stars and two empty ones, read in child order.
        Assert.Equal(new[] { "FullStar", "FullStar", "FullStar", "EmptyStar", "EmptyStar" }, System.Array.ConvertAll(stars, s => s.sprite.name));
        Assert.Matches("^(Mahasiswa|Mahasiswi|Cikgu|Pensyarah|Profesor) ", Opponent);
        Assert.NotNull(AIPlayer.Instance.aiAvatar);
        // The opening turn's message ends in "dahulu"; the turn messages after it leave that word
        // out.
        Assert.Contains("Canvas/MessageText: Giliran Pemain dahulu", shown);
        Assert.True(Interactable("SpinButton"));
    }

    [Fact]
    public void Job02_SpinTurnsTheWheelAndAMinusSegmentTakesCoinsAndTheTurn()
    {
        Harness.Round(5);
        Tap("SpinButton");
        // One second in, the wheel turns clockwise (negative angular velocity in Unity 2D) faster
        // than 100 degrees a second, and the spin button is locked.
        Harness.Do("wait 1");
        Assert.True(Player.FindAny("WheelImage").GetComponent<Rigidbody2D>().angularVelocity < -100f);
        Assert.False(Interactable("SpinButton"));

        // part05 is a minus segment. From 5,000 coins it leaves 4,800, so it takes 200, and it
        // passes the turn.
        Land("part05");

        Assert.Contains("Canvas/PlayerScoreText: 4,800", Harness.Shown());
        Assert.Equal(4800, Harness.Stat("PlayerGold"));
        Assert.Contains("Canvas/MessageText: Pemain terlepas giliran! Giliran " + Opponent, Harness.Shown());
        Assert.False(InGameController.Instance.playerTurn);
        Assert.Equal(1, Mission("M007"));
    }

    [Fact]
    public void Job03_ConsonantRevealsAndPaysAMissSaysSoAndPassesTheTurn()
    {
        Harness.Round(5);
        Tap("SpinButton");
        // part03 pays 700 in Bronze. Only consonant keys open, so E, a vowel, stays locked.
        Land("part03");
        Assert.Contains("Canvas/MessageText: Tahniah! Anda mendapat 700 koin! Pilih satu konsonan.", Harness.Shown());
        Assert.True(Interactable("R Button"));
        Assert.False(Interactable("E Button"));

        // R is in KERETA, so it is revealed and the prize is paid: 5,000 + 700 = 5,700.
        Tap("R Button");
        Harness.Do("wait 1");
        Assert.Contains("SolveText: R", Harness.Shown());
        Assert.Contains("Canvas/PlayerScoreText: 5,700", Harness.Shown());
        Assert.Equal(5700, Harness.Stat("PlayerGold"));

        Tap("SpinButton");
        Land("part03");
        // B is not in KERETA. The miss message shows and the turn leaves the player at once; 3.2
        // seconds later the message names the opponent.
        Tap("B Button");
        Assert.Contains("Canvas/MessageText: Tidak ada B", Harness.Shown());
        Assert.False(InGameController.Instance.playerTurn);
        Harness.Do("wait 3.2");
        Assert.Contains("Canvas/MessageText: Giliran " + Opponent, Harness.Shown());
    }

    [Fact]
    public void Job04_VowelCostsCoinsAndRevealsItsTiles()
    {
        Harness.Round(5);
        // A vowel needs no spin. The vowel keys open while consonants such as T stay locked.
        Tap("VowelButton");
        Assert.True(Interactable("E Button"));
        Assert.False(Interactable("T Button"));

        Tap("E Button");
        Harness.Do("wait 1");

        // KERETA has two Es, so two tiles show E. The vowel costs 250: 5,000 − 250 = 4,750.
        Assert.Equal(2, Regex.Matches(Harness.Shown(), "SolveText: E").Count);
        Assert.Contains("Canvas/PlayerScoreText: 4,750", Harness.Shown());
        Assert.Equal(4750, Harness.Stat("PlayerGold"));
        Assert.Equal(1, Mission("M013"));
    }

    [Fact]
    public void Job05_SolveTypesIntoTheBlanksBackspacesAndAWrongAnswerPassesTheTurn()
    {
        Harness.Round(5);
        Animator keypad = Player.FindAny("ButtonsPanel").GetComponent<Animator>();
        // Each key fills the next blank after the K shown at the start. Backspace removes the B,
        // which leaves KERET, and Enter stays locked while a blank is left.
        Tap("SolveButton", "E Button", "R Button", "E Button", "B Button", "BackspaceButton", "T Button");
        Assert.True(keypad.GetCurrentAnimatorStateInfo(0).IsName("Keyboard"));
        Assert.Equal("KERET", RevampedSolve.solve_enter);
        Assert.Equal("K E R E T", string.Join(" ", Regex.Matches(Harness.Shown(), "SolveText: (\\w)").Select(m => m.Groups[1].Value)));
        Assert.False(Interactable("EnterButton"));

        // O fills the last blank with KERETO, a wrong answer.
        Tap("O Button", "EnterButton");

        Assert.Contains("Canvas/MessageText: Jawapan Salah", Harness.Shown());
        // The typed letters are cleared after the wrong answer, so the tile where O went shows
        // empty text again.
        Assert.Equal("", RevampedCreateTiles.spawnedBlock[5].GetComponentInChildren<Text>().text);
        Assert.False(InGameController.Instance.playerTurn);
        // The keypad animator returns to its Choice state, and the keypad sits below y −3.
        Assert.True(keypad.GetCurrentAnimatorStateInfo(0).IsName("Choice"));
        Assert.True(Player.FindAny("KeyPad").transform.position.y < -3f);
    }

    [Fact]
    public void Job06_BankruptOffersAShieldThenLosesHalfAndPassesTheTurn()
    {
        Harness.Round(5);
        Tap("SpinButton");
        Land("part01");
        // part01 is bankrupt. The dialog offers a shield, with three ads left for it.
        Assert.Contains("Canvas/BuyShieldDialog/AdButton/Text: TONTON IKLAN 3/3", Harness.Shown());

        // With no purchase approved, billing fails. After the error is dismissed, NoButton
        // declines the shield and the bankrupt takes half: 5,000 → 2,500.
        Tap("ShieldButton");
        Assert.Contains("Pembelian Gagal", Harness.Shown());
        Tap("ErrorOkButton", "NoButton");
        Harness.Do("wait 0.1");

        Assert.DoesNotContain("BuyShieldDialog", Harness.Shown());
        Assert.Contains("Canvas/PlayerScoreText: 2,500", Harness.Shown());
        Assert.Equal(2500, Harness.Stat("PlayerGold"));
        Assert.Contains("Canvas/MessageText: Muflis! Giliran " + Opponent, Harness.Shown());
        Assert.Equal(1, Mission("M011"));
    }

    [Fact]
    public void Job07_TurnTimeRunsOutAndTheTurnPasses()
    {
        Harness.Round(5);
        // Ten seconds in, the timer shows 5, so a turn lasts 15 seconds. Another 5.1 seconds runs
        // it out, which counts as a missed turn.
        Harness.Do("wait 10");
        Assert.Contains("Canvas/TimerImage/TimerText: 5", Harness.Shown());

        Harness.Do("wait 5.1");

        Assert.Contains("Canvas/MessageText: Pemain terlepas giliran! Giliran " + Opponent, Harness.Shown());
        Assert.False(InGameController.Instance.playerTurn);
    }

    [Fact]
    public void Job08_OpponentSpinsRevealsLosesTheTurnAndSolves()
    {
        // The player's spin button refuses a tap while the opponent is on turn.
        Harness.Round(3);
        Assert.Contains("Canvas/MessageText: Giliran " + Opponent + " dahulu", Harness.Shown());
        Assert.Contains("not interactable", Harness.Do("tap SpinButton"));

        // part02 pays 2,500 in Bronze, and the opponent's pick reveals G in KUCING.
        Land("part02");
        Harness.Do("wait 1");
        Assert.Contains("SolveText: G", Harness.Shown());
        Assert.Contains("Canvas/EnemyScoreText: 2,500", Harness.Shown());

        // The minus segment takes 200 from the opponent: 2,500 → 2,300. The turn then goes to the
        // player.
        Land("part05");
        Harness.Do("wait 1");
        Assert.Contains("Canvas/EnemyScoreText: 2,300", Harness.Shown());
        Assert.True(InGameController.Instance.playerTurn);

        // The player reveals K and C and passes with a wrong solve; an opponent of accuracy 30 short of a
        // vowel's price, with only the vowels U and I hidden, solves: every tile shown, its win.
        Tap("SpinButton");
        // K and C are both in KUCING, so each reveal keeps the turn with the player.
        Land("part03");
        Tap("K Button", "SpinButton");
        Land("part03");
        Tap("C Button");
        // These values are set before the player's wrong answer hands over the turn, so the
        // opponent's next move reads them.
        AIPlayer.Instance.aiData.Gold = 0;
        AIPlayer.Instance.aiData.CorrectPercentage = 30f;
        // Two blanks remain, so the two As fill them and Enter submits a wrong answer.
        Tap("SolveButton", "A Button", "A Button", "EnterButton");
        Harness.Do("wait 3");
        // Six lettered tiles means every letter of KUCING is shown after the opponent's solve.
        Assert.Equal(6, Regex.Matches(Harness.Shown(), "SolveText: [A-Z]").Count);
        Assert.Contains("Canvas/MessageText: " + Opponent + " menang!", Harness.Shown());
        Assert.DoesNotContain("Exception", Harness.Log());
    }

    [Fact]
    public void Job09_JackpotLeavesOneLetterAndSolvingPaysIt()
    {
        Harness.Round(5, true);
        Tap("SpinButton");
        Land("part24", 3);   // any hidden letter may be the one kept: seed 3 keeps the last of A, R, I, M, E, D, K
        Harness.Do("wait 1");
        // The jackpot reveals every tile but one, so 10 of the 11 show and K stays hidden.
        Assert.Equal(10, Regex.Matches(Harness.Shown(), "SolveText").Count);
        Assert.DoesNotContain("SolveText: K", Harness.Shown());

        // K in the last blank solves HARIMERDEKA. In event mode the win pays IQ, and the 6,000 is
        // saved as PlayerCampaignIQ.
        Tap("SolveButton", "K Button", "EnterButton");
        Harness.Do("wait 3");

        Assert.Contains("Canvas/WinPanel/WinAmountText: +6,000 IQ", Harness.Shown());
        Assert.Equal(6000, Harness.Stat("PlayerCampaignIQ"));
        Assert.Equal(1, Mission("M010"));
    }

    [Fact]
    public void Job10_WinDoubledByTheAdThenNewRoundThenBackChargesTheRoundLeft()
    {
        Harness.Round(5);
        // Sets the ad counter one below doubleUpCount before the win.
        AdManager.Instance.currentDoubleUpCount = AdManager.Instance.doubleUpCount - 1;
        // E, R, E, T and A fill KERETA's five blanks after the shown K, and Enter submits the
        // right answer.
        Tap("SolveButton", "E Button", "R Button", "E Button", "T Button", "A Button", "EnterButton");
        Harness.Do("wait 1");
        Assert.Contains("Canvas/MessageText: Pemain menang!", Harness.Shown());
        Assert.Equal(6, Regex.Matches(Harness.Shown(), "SolveText").Count);
        Harness.Do("wait 1.5");
        Tap("DoubleUpAdButton");
        Harness.Do("wait 0.5");
        // The ad doubles the win to +2,000, so the base prize was 1,000, and the coins go from
        // 5,000 to 7,000.
        Assert.Contains("Canvas/WinPanel/WinAmountText: +2,000 koin", Harness.Shown());
        Assert.Equal(7000, Harness.Stat("PlayerGold"));
        Assert.Equal(1, Mission("M008"));
        Assert.Equal(1, Mission("M019"));
        Assert.Equal(1, Mission("M022"));

        // NewRoundButton closes the win panel and starts a round with a different phrase.
        Tap("NewRoundButton");
        Harness.Do("wait 3");
        Assert.NotEqual("KERETA", RevampedCreateTiles.word_to_solve);
        Assert.DoesNotContain("WinPanel", Harness.Shown());

        // Leaving mid-round by Back charges for the round: 7,000 → 6,500, so the charge is 500.
        Tap("BackButton");
        Assert.Equal("GameModeScene", SceneManager.GetActiveScene().name);
        Assert.Equal(6500, Harness.Stat("PlayerGold"));
    }

    [Fact]
    public void Job11_MinigameStopsTheSliderAndPaysIqThenAFreeSpin()
    {
        Harness.Round(5, true);
        Tap("SpinButton");
        // In event mode part07 opens the striker minigame.
        Land("part07");
        Assert.True(Player.FindAny("StrikerGame").activeInHierarchy);
        Harness.Do("wait 0.4");

        Tap("TapButton");
        Harness.Do("wait 1.5");
        // 1.5 seconds after the tap, the slider stands at no less than receivedPoint / 5 (integer
        // division).
        Assert.True(Player.FindAny("StrikerSlider").GetComponent<Slider>().value >= MinigamesManager.receivedPoint / 5);
        Harness.Do("wait 4");

        // After four more seconds the panel is closed and the points are paid as IQ. The score
        // shows them with thousands separators, and the spin reopens for the free spin.
        int points = MinigamesManager.receivedPoint;
        Assert.True(points > 0);
        Assert.DoesNotContain("MinigamesPanel", Harness.Shown());
        Assert.Contains("Canvas/PlayerScoreText: " + points.ToString("n0"), Harness.Shown());
        Assert.Equal(points, Harness.Stat("PlayerCampaignIQ"));
        Assert.True(Interactable("SpinButton"));
    }

    // The striker's reset while its slider fills stops the filling.
    [Fact]
    public void Job11_StrikerResetStopsTheFilling()
    {
        Harness.Round(5, true);
        Tap("SpinButton");
        Land("part07");
        Harness.Do("wait 0.4");
        Tap("TapButton");
        Slider slider = Player.FindAny("StrikerSlider").GetComponent<Slider>();
        // Steps frames, at most 100, until the slider starts to fill, so the reset comes mid-fill.
        for (int i = 0; i < 100 && slider.value == 0; i++)
        {
            Player.Frame();
        }
        Highstriker.Instance.reset();
        Harness.Do("wait 1");
        // One second after the reset, the slider is still at 0 and the game counts as not played.
        Assert.Equal(0, slider.value);
        Assert.False(Highstriker.Instance.hasPlayed);
    }
}
