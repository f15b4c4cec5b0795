/*
 * Reads the wheel segment under the pointer once the wheel stops and applies that outcome to the
 * turn. Spin state lives in static flags shared with RevampedWheel: SpinTheWheel clears hasRead
 * and firstSpin and sets spinning, Update clears spinning when the wheel's angular velocity falls
 * below 0.5, and OnTriggerStay2D then maps the overlapped segment's name to score and asks the
 * wheel to animate back. AfterTurn, reached through HasReadAndAfterTurn or a timer expiry in
 * Update, treats score values 1 to 7 as outcome codes and anything else as a prize amount,
 * updating currency, inventory, letter buttons, messages and the turn. Bankrupt applies the
 * bankrupt penalty, or skips it for shields and ads, and passes the turn.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class RevampedPointer : MonoBehaviour {
    /// <summary>
    /// Holds either an outcome code (1 bankrupt, 2 currency loss, 3 free play, 4 jackpot, 5 lost
    /// turn, 6 bonus shield, 7 bonus or minigame) or a prize amount; AfterTurn switches on it.
    /// </summary>
    public static int score;
    public static bool hasRead, spinning, hasPlayed;
    public RevampedWheel wheel;
    public Purchaser purchaser;
    public GameObject[] scoreboards; //Put the player objects here
    public GameObject adButton;
    GameObject MainWheel;
    /// <summary>
    /// Amount taken by a minus segment; set in OnTriggerStay2D and spent in AfterTurn code 2, so it
    /// keeps the last minus value between spins.
    /// </summary>
    int minusScore;
    /// <summary>
    /// firstSpin blocks any segment reading until SpinTheWheel has run after a reset.
    /// </summary>
    public static bool firstSpin = true, showAlphs;
    public static RevampedPointer Instance { get; set; }

    void Awake()
    {
        // The first instance to wake becomes the singleton; any later copy destroys its own game
        // object.
        if (Instance == null) { Instance = this; }
        if (Instance != this) { Destroy(gameObject); }
    }

    // Use this for initialization
    void Start () {
        // Looked up by name; Update reads its Rigidbody2D every frame while spinning, so the scene
        // needs an object with this name carrying that component.
        MainWheel = GameObject.Find("WheelImage");
    }

    /// <summary>
    /// Returns the shared spin state to its starting values; firstSpin stops readings until the
    /// next spin, and because spinning is set true, Update clears it and hasPlayed again on the
    /// first frame the wheel is near rest.
    /// </summary>
    public static void ResetVariable()
    {
        hasRead = false;
        firstSpin = true;
        spinning = true;
        hasPlayed = false;
        showAlphs = false;
        score = 0;
    }

    // Update is called once per frame
    void Update () {
        if(spinning)
        {
            // Below 0.5 degrees per second the wheel counts as stopped; clearing spinning lets
            // OnTriggerStay2D read the segment, and clearing hasPlayed re-arms the one-shot
            // outcome sounds.
            if (Mathf.Abs(MainWheel.GetComponent<Rigidbody2D>().angularVelocity) < .5)
            {
                spinning = false;
                hasPlayed = false;
            }
        }

        // Turning timerEnabled off first makes this block run once per expiry; the expiry is
        // handled as a lost turn (code 5), closing the keyboard and zeroing the solve counters
        // before AfterTurn runs.
        if (Timer.timeLeft == 0 && Timer.timerEnabled == true)
        {
            Timer.timerEnabled = false;
            score = 5;
            RevampedMoveBox.HideKeyboard();
            RevampedPlayer.currentProcess = false;
            RevampedShowAlphabets.solve_counter = 0;
            RevampedShowAlphabets.i = 0;
            MinigamesManager.Instance.timerEndMinigames();
            AfterTurn();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Each peg collision plays the tick sound only while the wheel still counts as spinning.
        if(spinning)
        {
            SoundManager.instance.PlaySFX("Wheel");
        }
    }

    private void OnTriggerStay2D(Collider2D other) {
        // Called every physics step while the pointer overlaps a segment, but it reads only after
        // the wheel has stopped, after the first spin, and once per spin, since hasRead is set at
        // the end.
        if (!spinning && !hasRead && !firstSpin)
        {
            switch (other.gameObject.name)
            {
                case "part01":
                    score = 1;
                    // The sound and the wheel's bankrupt animation flag are set at most once until
                    // Update clears hasPlayed again.
                    if (!hasPlayed)
                    {
                        SoundManager.instance.PlaySFX("Bankrupt");
                        wheel.bankrupt = true;
                        hasPlayed = true;
                    }
                    break;
                case "part02":
                    // Prize amounts scale with Category.categoryIndex, e.g. part02 at index 2
                    // gives 2500 × 2 = 5000; for any positive index they are at least 100, so they
                    // never collide with the codes 1 to 7.
                    score = 2500 * Category.categoryIndex;
                    break;
                case "part03":
                    score = 700 * Category.categoryIndex;
                    break;
                case "part04":
                    score = 500 * Category.categoryIndex;
                    break;
                case "part05":
                    // Minus segments store the amount to take in minusScore and report code 2;
                    // part05, part11 and part17 differ only in the multiplier.
                    minusScore = 200 * Category.categoryIndex;
                    score = 2;
                    if (!hasPlayed)
                    {
                        SoundManager.instance.PlaySFX("Aww");
                        hasPlayed = true;
                    }
                    break;
                case "part06":
                    score = 900 * Category.categoryIndex;
                    break;
                case "part07":
                    // With gameType 0 this segment is a prize; in other modes it becomes code 7.
                    if(Category.gameType == 0)
                    {
                        score = 700 * Category.categoryIndex;
                    }
                    else
                    {
                        score = 7;
                    }
                    break;
                case "part08":
                    // Category indexes 4 and 5 turn this segment into the bonus shield code 6
                    // instead of a prize.
                    if (Category.categoryIndex == 4 || Category.categoryIndex == 5)
                    {
                        score = 6;
                    }
                    else
                    {
                        score = 600 * Category.categoryIndex;
                    }
                    break;
                case "part09":
                    score = 800 * Category.categoryIndex;
                    break;
                case "part10":
                    score = 250 * Category.categoryIndex;
                    break;
                case "part11":
                    minusScore = 650 * Category.categoryIndex;
                    score = 2;
                    if (!hasPlayed)
                    {
                        SoundManager.instance.PlaySFX("Aww");
                        hasPlayed = true;
                    }
                    break;
                case "part12a":
                    score = 750 * Category.categoryIndex;
                    break;
                case "part13":
                    score = 500 * Category.categoryIndex;
                    break;
                case "part14":
                    score = 600 * Category.categoryIndex;
                    break;
                case "part15":
                    score = 800 * Category.categoryIndex;
                    break;
                case "part16":
                    score = 700 * Category.categoryIndex;
                    break;
                case "part17":
                    minusScore = 800 * Category.categoryIndex;
                    score = 2;
                    if (!hasPlayed)
                    {
                        SoundManager.instance.PlaySFX("Aww");
                        hasPlayed = true;
                    }
                    break;
                case "part18":
                    score = 650 * Category.categoryIndex;
                    break;
                case "part19":
                    score = 900 * Category.categoryIndex;
                    break;
                case "part20":
                    score = 850 * Category.categoryIndex;
                    break;
                case "part21":
                    score = 500 * Category.categoryIndex;
                    break;
                case "part22":
                    score = 650 * Category.categoryIndex;
                    break;
                case "part23":
                    if (Category.gameType == 0)
                    {
                        score = 100 * Category.categoryIndex;
                    }
                    else
                    {
                        score = 7;
                    }
                    break;
                case "part24":
                    score = 4;
                    // TriggerJackpot does nothing once the wheel's jackpot has been reset, but
                    // score is still code 4, so AfterTurn still runs the jackpot branch.
                    wheel.TriggerJackpot();
                    if(!hasPlayed)
                    {
                        SoundManager.instance.PlaySFX("Jackpot");
                        hasPlayed = true;
                    }
                    break;
                default:
                    // Any other collider name scores 100 × categoryIndex.
                    score = 100 * Category.categoryIndex;
                    break;
            }

            // Only the return animation starts here; AfterTurn runs later through
            // HasReadAndAfterTurn, which RevampedWheel.SetWheelToIdle calls.
            wheel.MoveWheelBack();
        // Blocks further readings until the next SpinTheWheel clears it.
        hasRead = true;
        }
    }

    public void HasReadAndAfterTurn()
    {
        // Marks the reading consumed before applying it, so OnTriggerStay2D cannot read again
        // during AfterTurn.
        hasRead = true;
        AfterTurn();
    }
    /// <summary>
    /// With a saved shield the bankrupt is absorbed by spending one; otherwise a purchase is
    /// started through purchaser.
    /// </summary>
    public void CheckShield()
    {
        if(Inventory.Instance.SavedShield > 0)
        {
            Bankrupt("HaveShield");
        }
        else
        {
            purchaser.BuyConsumable(2);
        }
    }
    /// <summary>
    /// Enables the vowel button only on the player's turn with currency of at least
    /// Category.vowelGoldRequired, vowels still left to reveal and the word not fully solved;
    /// otherwise disables it.
    /// </summary>
    private void CheckIfCanBuyVowel()
    {
        if (InGameController.Instance.playerTurn == true)
        {
            if (RevampedGameManager.Instance().inGameCurrency >= Category.vowelGoldRequired)
            {
                if (RevampedShowAlphabets.vowel_counter < RevampedCreateTiles.word_vol.Count && RevampedShowAlphabets.currentSolved != RevampedCreateTiles.wordLength)
                {
                    if (InGameController.Instance.playerTurn == true)
                    {
                        RevampedSetClickable.Enable("VowelButton");
                    }
                }
                else
                {
                    RevampedSetClickable.Disable("VowelButton");
                }
            }
            else
            {
                RevampedSetClickable.Disable("VowelButton");
            }                      
        }
    }
    /// <summary>
    /// Applies the outcome held in score: clears the solve text tiles, then branches per code, and
    /// every path ends by counting a spin for MissionSpins.
    /// </summary>
    private void AfterTurn()
    {
        ArrayList used = RevampedShowAlphabets.used;
        string[] cons = RevampedShowAlphabets.consonants;
        string[] vol = RevampedShowAlphabets.vowels;

        Timer.Instance().ResetTimer();
        RevampedGameUI.solving = false;
        Timer.Instance().ResetImage();
        // Empties each spawned tile whose first child Text is named SolveText.
        for (int i = 0; i < RevampedCreateTiles.spawnedBlock.Count; i++)
        {
            if(RevampedCreateTiles.spawnedBlock[i].GetComponentInChildren<Text>().name == "SolveText")
            {
                RevampedCreateTiles.spawnedBlock[i].GetComponentInChildren<Text>().text = string.Empty;
            } 
        }
        switch (score)
        {
            case 1: //Bankrupt
                // On the player's turn an ultimate shield cancels the penalty at once; otherwise
                // the BuyShield panel lets the player choose. For the AI only wheelResult is set,
                // for InGameController to act on.
                if(InGameController.Instance.playerTurn)
                {
                    if ((bool)PlayerManager.Instance.playerData.UltimateShieldActivated)
                    {
                        Bankrupt("HaveUltimateShield");
                    }
                    else
                    {
                        RevampedGameManager.Instance().EnablePanel("BuyShield");
                    }
                    // The ad button is enabled only while ad quota remains and an ad has loaded;
                    // its label shows remaining quota over the starting quota.
                    if(PlayerManager.Instance.playerData.WatchAdsQuota == 0 || AdManager.Instance.adFailedToLoad)
                    {
                        adButton.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        adButton.GetComponent<Button>().interactable = true;
                    }
                    adButton.GetComponentInChildren<Text>(true).text = "TONTON IKLAN " + PlayerManager.Instance.playerData.WatchAdsQuota + "/" + PlayerManager.startAdsQuota;
                }
                else
                {
                    InGameController.Instance.wheelResult = "Bankrupt";
                }
                break;

            case 2:
                //minus score
                if (InGameController.Instance.playerTurn)
                {
                    // Round currency and currencyGained are clamped at 0 after the loss, e.g. 300
                    // currency against a minusScore of 400 leaves 0, not -100.
                    RevampedGameManager.Instance().inGameCurrency -= minusScore;
                    if (RevampedGameManager.Instance().inGameCurrency <= 0)
                    {
                        RevampedGameManager.Instance().inGameCurrency = 0;
                    }
                    RevampedGameManager.currencyGained -= minusScore;
                    if (RevampedGameManager.currencyGained <0)
                    {
                        RevampedGameManager.currencyGained = 0;
                    }
                    // gameType 0 takes the loss from saved gold, other modes from saved IQ and
                    // overall IQ.
                    if (Category.gameType == 0)
                    {
                        Inventory.Instance.SavedGold -= minusScore;
                        if (Inventory.Instance.SavedGold < 0)
                        {
                            Inventory.Instance.SavedGold = 0; 
                        }
                        Debug.Log("SavedGold = " + Inventory.Instance.SavedGold);
                    }
                    else
                    {
                        Inventory.Instance.SavedIQ -= minusScore;
                        if (Inventory.Instance.SavedIQ < 0)
                        {
                            Inventory.Instance.SavedIQ = 0; 
                        }
                        Inventory.Instance.SavedOverallIQ -= minusScore;
                    }
                    RevampedPlayer.allPlayersScore[RevampedPlayer.currentPlayer].text = RevampedGameManager.Instance().inGameCurrency.ToString("n0");
                    // Pushes the updated inventory through playFab; the two callbacks only show
                    // the connected or disconnected popup.
                    PlayerManager.Instance.playFab.UpdatePlayerData((int)Inventory.Instance.SavedGold,
                        (int)Inventory.Instance.SavedShield,
                        (int)Inventory.Instance.SavedIQ,
                        null,
                        null,
                        EventTimer.currentCampaign, () => { PopUpManager.Instance.connected(); }, () => { PopUpManager.Instance.disconnected(); });
                }
                else
                {
                    // On the AI's turn the loss is handed over through loseAmount instead of
                    // changing currency here.
                    AIPlayer.Instance.loseAmount = minusScore;
                }
                RevampedPlayer.previousPlayer = RevampedPlayer.currentPlayer;
                // current and prev are chosen from playerTurn before any turn change: if the
                // player lost the turn, prev is 0 and current 1, and the reverse for the AI; the
                // message below names them by these indexes.
                int current = 0;
                int prev = 0;
                if (InGameController.Instance.playerTurn)
                {
                    current = 1;
                    prev = 0;
                }
                else
                {
                    current = 0;
                    prev = 1;
                }
                // On the AI's turn the handover is left to InGameController through wheelResult;
                // only the player's turn calls DetermineTurn here.
                if(!InGameController.Instance.playerTurn)
                    InGameController.Instance.wheelResult = "LostTurn";
                else
                    InGameController.Instance.DetermineTurn(InGameController.Instance.playerTurn);
                RevampedGameManager.Instance().normalMessage = RevampedPlayer.allPlayersName[prev] + " terlepas giliran! Giliran " + RevampedPlayer.allPlayersName[current];
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                foreach (string alph in cons)
                {
                    RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                }
                // This reads playerTurn after the possible DetermineTurn call, so the spin button
                // is enabled only when the new turn is the player's and consonants remain in an
                // unsolved word.
                if (InGameController.Instance.playerTurn == true && RevampedShowAlphabets.cons_counter < RevampedCreateTiles.word_con.Count && RevampedShowAlphabets.currentSolved != RevampedCreateTiles.wordLength)
                {
                    RevampedSetClickable.Enable("SpinButton");
                }
                break;

            case 3:
                // Code 3 keeps the turn and enables every consonant and vowel.
                RevampedShowAlphabets.freeplay = true;
                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda dapat peluang untuk main lagi!";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                if (InGameController.Instance.playerTurn)
                {
                    RevampedMoveBox.ShowKeyboard();
                    RevampedSetClickable.Enable("SpinButton");
                }
                foreach (string alph in cons)
                {
                    RevampedSetClickable.Enable(alph.ToUpper() + " Button");
                }
                foreach (string alph in vol)
                {
                    RevampedSetClickable.Enable(alph.ToUpper() + " Button");
                }
                break;

            case 4:
                Debug.Log("After turn Jackpot");
                // The jackpot prize replaces any segment amount; the player gets the Solve button,
                // while the AI is scheduled to call SolveLastLetter after 2 seconds.
                RevampedGameUI.currentPrize = Category.jackpotScore;
                RevampedGameManager.Instance().jackpot = true;
                RevampedShowAlphabets.RemainingLetterFromWords();
                if(InGameController.Instance.playerTurn)
                {
                    RevampedSetClickable.Enable("SolveButton");
                    MissionCenter.UpdateMission("MissionJackpot", 1);
                }
                else
                {
                    InGameController.Instance.Invoke("SolveLastLetter", 2);
                }
                break;

            case 5:
                //Lose Turn
                RevampedPlayer.previousPlayer = RevampedPlayer.currentPlayer;
                InGameController.Instance.DetermineTurn(InGameController.Instance.playerTurn);
                RevampedGameManager.Instance().normalMessage = RevampedPlayer.allPlayersName[RevampedPlayer.previousPlayer] + " terlepas giliran! Giliran " + RevampedPlayer.allPlayersName[RevampedPlayer.currentPlayer];
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                foreach (string alph in cons)
                {
                    RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                }
                foreach (string alph in vol)
                {
                    RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                }
                if (InGameController.Instance.playerTurn == true && RevampedShowAlphabets.cons_counter < RevampedCreateTiles.word_con.Count && RevampedShowAlphabets.currentSolved != RevampedCreateTiles.wordLength)
                {
                    RevampedSetClickable.Enable("SpinButton");
                }

                // Unlike code 2, this path disables vowels too and always plays the wrong-answer
                // sound.
                SoundManager.instance.PlaySFX("Wrong");
                break;
    
            case 6:
                // A consonant is still picked, with bonusShield set and currentPrize 0 for that
                // pick.
                RevampedGameManager.Instance().bonusShield = true;
                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat perisai bonus! Pilih satu konsonan.";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                RevampedGameUI.currentPrize = 0;
                if(!InGameController.Instance.playerTurn)
                {
                    InGameController.Instance.wheelResult = "BonusShield";
                }
                else
                {
                    // Enabling all consonants and then disabling the used ones leaves only unused
                    // consonants clickable; vowels stay off.
                    foreach (string alph in cons)
                    {
                        RevampedSetClickable.Enable(alph.ToUpper() + " Button");
                    }
                    foreach (string alph in used)
                    {
                        RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                    }
                    foreach (string alph in vol)
                    {
                        RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                    }
                    RevampedMoveBox.ShowKeyboard();
                }
                break;

            case 7:
                foreach (string alph in cons)
                {
                    RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                }
                if (InGameController.Instance.playerTurn == false)
                {
                    // Random.Range with ints excludes the upper bound, so the AI's bonus is 100 to
                    // 2400 in steps of 100.
                    int minigameRand = UnityEngine.Random.Range(1, 25) * 100; //Lucky Draw Minigame
                    Debug.Log("AI");
                    AIPlayer.Instance.gainAmount = minigameRand;
                    RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat bonus, pusingan percuma";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                    InGameController.Instance.wheelResult = "Bonus";
                }
                else
                {
                    // The player's bonus comes from the minigames instead of a fixed amount.
                    MinigamesManager.Instance.openMinigames();
                }
                break;

            default:
                // The prize amount is shown and kept in currentPrize for the consonant pick; the
                // AI receives it as a string in wheelResult.
                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat " + score + " " + RevampedGameManager.Instance().currency + "! Pilih satu konsonan.";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                RevampedGameUI.currentPrize = score;
                foreach (string alph in cons)
                {
                    RevampedSetClickable.Enable(alph.ToUpper() + " Button");
                }
                foreach (string alph in used)
                {
                    RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                }
                foreach (string alph in vol)
                {
                    RevampedSetClickable.Disable(alph.ToUpper() + " Button");
                }
                if(!InGameController.Instance.playerTurn)
                {
                    Debug.Log("AI");
                    InGameController.Instance.wheelResult = score.ToString();
                }
                else
                {
                    RevampedMoveBox.ShowKeyboard();
                }
                break;
        }
        // Counted for every outcome, including a timer expiry.
        MissionCenter.UpdateMission("MissionSpins", 1);
    }

    /// <summary>
    /// Applies a bankrupt by case: HaveShield spends one saved shield, No halves savings and round
    /// currency, and HaveUltimateShield, FinishedAd, AI or any other string change nothing. Then on
    /// the player's turn it saves, syncs and closes the shield dialog, and in every case passes the
    /// turn and unpauses the timer.
    /// </summary>
    public void Bankrupt(string input)
    {
        switch (input) //Sama ada guna shield jimat ke tak
        {
            case "HaveShield":
                Inventory.Instance.SavedShield -= 1;
                break;
            case "HaveUltimateShield":
                break;
            case "FinishedAd":
                break;
            case "No":
              
                switch (Category.gameType)
                {
                    case 0:
                        Inventory.Instance.SavedGold /= 2;
                        Debug.Log("SavedGold = " + Inventory.Instance.SavedGold);
                        break;

                    default:
                        // SavedIQ loses half, rounded down, and SavedOverallIQ loses the same
                        // amount, e.g. 7 IQ gives minus 3, leaving 4.
                        int minus = Inventory.Instance.SavedIQ / 2;
                        Inventory.Instance.SavedOverallIQ -= minus;
                        Inventory.Instance.SavedIQ -= minus;
                        break;
                }
                // Round currency and currencyGained are halved for every game type.
                RevampedGameManager.Instance().inGameCurrency /= 2;

                RevampedGameManager.currencyGained /= 2;
                break;
            case "AI":
                break;
        }
        if (InGameController.Instance.playerTurn)
        {
            RevampedGameManager.Instance().updatePlayerInfo();
            MissionCenter.UpdateMission("MissionBankrupt", 1);
            RevampedPlayer.allPlayersScore[RevampedPlayer.currentPlayer].text = RevampedGameManager.Instance().inGameCurrency.ToString("n0");
            PlayerManager.Instance.playFab.UpdatePlayerData((int)Inventory.Instance.SavedGold, (int)Inventory.Instance.SavedShield, (int)Inventory.Instance.SavedIQ, null, null, EventTimer.currentCampaign, () => { PopUpManager.Instance.connected(); }, () => { PopUpManager.Instance.disconnected(); });
            RevampedGameManager.Instance().buyShieldDialog.SetActive(false);
            // Re-enabled here since AfterTurn may have disabled it when no ad was available.
            adButton.GetComponent<Button>().interactable = true;

        }
        // The message below reads currentPlayer only after DetermineTurn has run.
        InGameController.Instance.DetermineTurn(InGameController.Instance.playerTurn);
        Timer.Instance().SetPauseTimer(false);
        RevampedGameManager.Instance().normalMessage = "Muflis! Giliran " + RevampedPlayer.allPlayersName[RevampedPlayer.currentPlayer];
        RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
    }
}
