/*
 * Handles letter picks in a letter-guessing word game. GuessLetter sends a keyboard button either
 * to SolveEntry, which types letters into unrevealed tiles while building
 * RevampedSolve.solve_enter, or to AlphabetPress, which reveals matching tiles, updates the
 * counters, pays out through ProcessGold, and sets button states and the status message.
 * RemainingLetterFromWords and RandomShowAlphabetAtStart pre-reveal letters through the same
 * tile-tag lookup. All state is static and shared by these calls; ResetVariable clears the flags
 * and counters, but used and tiles are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RevampedShowAlphabets : MonoBehaviour
{
    public static string[] vowels;

    public static string[] consonants;

    /// <summary>
    /// Letters already picked, in pick order. AlphabetPress and RandomShowAlphabetAtStart append to
    /// it, and the vowel checks and the final button relock read it. It is created empty only in
    /// Awake.
    /// </summary>
    public static ArrayList used;

    public static bool freeplay;

    public static bool hasPickAlphs;

    /// <summary>
    /// Cursor into RevampedCreateTiles.spawnedBlock while typing a solve. SolveEntry moves it past
    /// revealed tiles, and RevampedSolve.solveItDelay sets it back to 0 after each attempt.
    /// </summary>
    public static int i;

    /// <summary>
    /// Counts picked vowels that were found in the word; misses don't count. It is compared with
    /// word_vol.Count to tell whether any vowel is still hidden.
    /// </summary>
    public static int vowel_counter = 0;

    public static int cons_counter = 0;

    /// <summary>
    /// Letters typed so far in solve mode, as opposed to InGameController's own solve_counter; it
    /// is compared with currentMissingLetter.
    /// </summary>
    public static int solve_counter = 0;

    public static int used_counter;

    /// <summary>
    /// Running total of tiles revealed by picks; the word counts as complete when it equals
    /// RevampedCreateTiles.wordLength.
    /// </summary>
    public static int currentSolved;

    public static int stringCounter;

    public static RevampedWheel wheel;
    /// <summary>
    /// Tiles matched by the latest pick. ProcessGold multiplies the prize by tiles.Length, so a
    /// pick must set it before the reward is computed.
    /// </summary>
    public static GameObject[] tiles = null;

    void Awake()
    {
        vowels = new string[] { "A", "E", "I", "O", "U" };
        consonants = new string[]
        {
            "B", "C", "D", "F", "G", "H", "J",
            "K", "L", "M", "N", "P", "Q", "R",
            "S", "T", "V", "W", "X", "Y", "Z"
        };
        used = new ArrayList();
    }

    /// <summary>
    /// Leaves used, tiles and wheel untouched.
    /// </summary>
    public static void ResetVariable()
	{
        freeplay = false;
        hasPickAlphs = false;
        i = 0;
        vowel_counter = 0;
        cons_counter = 0;
        solve_counter = 0;
        used_counter = 0;
        currentSolved = 0;
        stringCounter = 0;
    }

    /// <summary>
    /// Walks forward from index, recursing past tiles whose animator is in the RevealTile state. It
    /// stops at currentMissingLetter rather than at the block count, or at the first unrevealed
    /// tile.
    /// </summary>
    private static void NextIndicatorSlot(int index)
    {
        if (index >= InGameController.Instance.currentMissingLetter)
            return;

        if (RevampedCreateTiles.spawnedBlock[index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
        {
            index++;
            NextIndicatorSlot(index);
        }
    }

    public void GuessLetter(GameObject button)
    {
        // The letter is the first character of the button's name, so a button named "B Button"
        // gives 'B'. In solving mode the letter is typed into a tile; otherwise the timer resets,
        // the keyboard hides and the pick is scored.
        var letter = button.name.ToCharArray()[0];

        if (RevampedGameUI.solving)
            SolveEntry(letter);
        else
        {
            Timer.Instance().ResetTimer();
            RevampedMoveBox.HideKeyboard();
            AlphabetPress(letter.ToString());
        }

        SoundManager.instance.PlaySFX("Button");
    }

    /// <summary>
    /// Mirror of NextIndicatorSlot: walks backward past revealed tiles and stops once index drops
    /// below 0.
    /// </summary>
    public static void PrevIndicatorSlot(int index)
    {
        if (index < 0)
            return;
        if (RevampedCreateTiles.spawnedBlock[index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
        {
            index--;
            PrevIndicatorSlot(index);
        }
    }

    public static void SolveEntry(char name)
    {
        // Revealed tiles are already known, so as i passes them their letter is appended to
        // solve_enter; the letter is the first character of the tile's tag, so "A Tile" gives 'A'.
        // This keeps solve_enter in word order.
        while (RevampedCreateTiles.spawnedBlock[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
        {
            Debug.Log("Block at " + i + " is a RevealTile. Index--");
            RevampedSolve.solve_enter = RevampedSolve.solve_enter + RevampedCreateTiles.spawnedBlock[i].tag[0].ToString();
            i++;
        }

        Debug.Log("Clicked " + name + " at index " + i);

        // Once every missing letter has been typed, further presses change nothing until a
        // backspace or a new attempt.
        if (solve_counter >= InGameController.Instance.currentMissingLetter)
        {
            Debug.Log("solve_counter is more than or equals to current Missing Letter");
            return;
        }
        else if (solve_counter < InGameController.Instance.currentMissingLetter)
        {
            if (!RevampedCreateTiles.spawnedBlock[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
            {
                Debug.Log("Letter has not been revealed. Adding " + name + " to solve_enter at index " + i);
                // The tile shows the upper-case form, while solve_enter gets name exactly as
                // pressed.
                RevampedCreateTiles.spawnedBlock[i].GetComponentInChildren<Text>().text = char.ToUpper(name).ToString();
                i = i + 1;
                RevampedSolve.solve_enter = RevampedSolve.solve_enter + name;
                solve_counter = solve_counter + 1;
            }
            // Skips forward over revealed tiles so that the next press lands on a blank, stopping
            // at the word's end. For example, with C A T where A is revealed, pressing C types at
            // 0, moves i to 1, appends the revealed A and leaves i at 2, so solve_enter is "CA".
            if (i < InGameController.Instance.correctWord.Count)
            {
                while (RevampedCreateTiles.spawnedBlock[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
                {
                    Debug.Log("Letter at index " + i + " has already been revealed. Adding " + RevampedCreateTiles.spawnedBlock[i].tag[0].ToString() + " to solve_enter.");
                    RevampedSolve.solve_enter = RevampedSolve.solve_enter + RevampedCreateTiles.spawnedBlock[i].tag[0].ToString();
                    i = i + 1;
                    if (i == InGameController.Instance.correctWord.Count)
                    {
                        break;
                    }
                }
            }
        }
        // When every blank is filled, Enter is enabled and all letter buttons are locked. Revealed
        // tiles after the last blank are appended so that solve_enter spans the whole word, for
        // example "CAT" instead of "CA".
        if (solve_counter == InGameController.Instance.currentMissingLetter)
        {
            RevampedSetClickable.Enable("EnterButton");
            for (var index2 = 0; index2 < consonants.Length; index2++)
            {
                var cons = consonants[index2];
                RevampedSetClickable.Disable(cons + " Button");
            }

            for (var index2 = 0; index2 < vowels.Length; index2++)
            {
                var vol = vowels[index2];
                RevampedSetClickable.Disable(vol + " Button");
            }

            while (i < RevampedCreateTiles.spawnedBlock.Count)
            {
                if (RevampedCreateTiles.spawnedBlock[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
                {
                    RevampedSolve.solve_enter = RevampedSolve.solve_enter + RevampedCreateTiles.spawnedBlock[i].tag[0].ToString();
                    i++;
                }
                else
                    break;
            }
        }
        // Backspace becomes usable once at least one letter has been typed.
        if (solve_counter > 0 && solve_counter <= InGameController.Instance.currentMissingLetter)
            RevampedSetClickable.Enable("BackspaceButton");

        Debug.Log("Total Enter " + RevampedSolve.solve_enter);
        Debug.Log("Current index = " + i);
        Debug.Log("Solve Counter " + solve_counter);
        Debug.Log("Current Missing Letter " + InGameController.Instance.currentMissingLetter);
    }

    /// <summary>
    /// Computes the current player's new currency for one event and saves it to the inventory and
    /// the remote store. It returns before any change unless playerTurn is true. The result is
    /// floored at 0. Game type 0 stores it as gold; any other type stores it as IQ and adds the IQ
    /// change to SavedOverallIQ.
    /// </summary>
    static void ProcessGold(string type)
    {
        int before = 0;
        int after = 0;
        int upScore = 0;
        if (!InGameController.Instance.playerTurn)
            return;
        int newScore = 0;

        switch (type)
        {
		case "BuyVowel":
			// Deducts the vowel price from both the balance and this round's gain; the gain is
			// floored at 0 here and the balance further down.
			newScore = RevampedGameManager.Instance ().inGameCurrency - Category.vowelGoldRequired;
			RevampedGameManager.currencyGained = RevampedGameManager.currencyGained - Category.vowelGoldRequired;
			if (RevampedGameManager.currencyGained < 0) {
				RevampedGameManager.currencyGained = 0;
			}
            MissionCenter.UpdateMission("MissionVowels", 1);
            break;
            case "NotFreePlayCorrect":
                // Reward is the current prize per revealed tile, so a prize of 300 with 2 matching
                // tiles adds 600; this relies on tiles holding the latest pick.
                newScore = RevampedGameManager.Instance().inGameCurrency + (RevampedGameUI.currentPrize * tiles.Length);
                    RevampedGameManager.currencyGained += (RevampedGameUI.currentPrize * tiles.Length);
                // Player 0 with bonusShield earns a shield. The HUD then shows the ultimate-shield
                // art with a fixed label if that is active, or else the normal art with the shield
                // count.
                if (RevampedPlayer.currentPlayer == 0 && RevampedGameManager.Instance().bonusShield)
                {
                    Inventory.Instance.AddShield(1);
                    // Check shield Is Ultimate
                    if ((bool)PlayerManager.Instance.playerData.UltimateShieldActivated)
                    {
						RevampedGameManager.Instance ().shieldImg.sprite = SceneController.Instance.ultiShield;
						RevampedGameManager.Instance().shieldTxt.text = "Aktif";
                    }
                    else
                    {
                        RevampedGameManager.Instance().shieldImg.sprite = SceneController.Instance.normalShield;
                        RevampedGameManager.Instance().shieldTxt.text =
                                Inventory.Instance.SavedShield.ToString("n0");
                    }
                }
                break;
            case "FreePlayCorrect":
                // Free-play hits pay a flat 500 per tile, so 3 tiles add 1500.
                newScore = RevampedGameManager.Instance().inGameCurrency + (500 * tiles.Length);
                RevampedGameManager.currencyGained += (500 * tiles.Length);
                break;
            case "Solved":
                // Solved pays winScore, plus the prize per tile on a jackpot round.
                if (RevampedGameManager.Instance().jackpot)
                    newScore = RevampedGameManager.Instance().inGameCurrency + Category.winScore
                            + (RevampedGameUI.currentPrize * tiles.Length);
                else
                    newScore = RevampedGameManager.Instance().inGameCurrency + Category.winScore;
                // additional shield if won
                if (RevampedPlayer.currentPlayer == 0 && RevampedGameManager.Instance().bonusShield)
                {
                    Inventory.Instance.SavedShield++;
                }
                break;
        }

        if (newScore < 0)
        {
            newScore = 0;
        }

        if (Category.gameType == 0)
        {
            Inventory.Instance.SavedGold = newScore;
            Debug.Log("SavedGold = " + Inventory.Instance.SavedGold);
        }
        else
        {
            // Example: IQ going from 1200 to 1500 gives upScore 300, which is added to
            // SavedOverallIQ.
            before = Inventory.Instance.SavedIQ;
            Inventory.Instance.SavedIQ = newScore;
            after = Inventory.Instance.SavedIQ;
            upScore = after - before;
            Inventory.Instance.SavedOverallIQ += upScore;
        }

        // Pushes gold, shield and IQ in one call along with the current campaign; the callbacks
        // show the connected or disconnected popup.
        PlayerManager.Instance.playFab.UpdatePlayerData
        (
            (int?)Inventory.Instance.SavedGold,
            (int?)Inventory.Instance.SavedShield,
            (int?)Inventory.Instance.SavedIQ,
			null,
			null,
            EventTimer.currentCampaign,
            () => { PopUpManager.Instance.connected(); },
            () => { PopUpManager.Instance.disconnected(); }
        );

        // The in-game balance and the current player's score label change only after the save has
        // been requested.
        RevampedGameManager.Instance().inGameCurrency = newScore;
        RevampedPlayer.allPlayersScore[RevampedPlayer.currentPlayer].text =
                RevampedGameManager.Instance().inGameCurrency.ToString("n0");
    }

    /// <summary>
    /// Processes one letter pick. It locks the letter's button, records the pick, reveals each tile
    /// tagged with the letter, then updates the counters, currency, buttons and message. Last, it
    /// checks whether the whole word is now revealed and, if so, schedules the result.
    /// </summary>
    public static void AlphabetPress(string name)
    {
        RevampedSetClickable.Disable(name + " Button");
        used.Add(name);
        used_counter++;

        Timer.Instance().ResetImage();
        var tagName = name + " Tile";

        // Tiles are found by the tag "<letter> Tile", so picking E in TREE reveals 2 tiles and
        // adds 2 to currentSolved.
        tiles = GameObject.FindGameObjectsWithTag(tagName);
        currentSolved = currentSolved + tiles.Length;
        // Only letters found in the word advance the vowel or consonant counter.
        if (tiles.Length > 0)
        {
            if (InGameController.Instance.CheckIsA(name, "vowels", false))
                vowel_counter++;
            else
                cons_counter++;
        }

        for (int index = 0; index < tiles.Length; index++)
        {
            var tile = tiles[index];
            tile.GetComponent<Animator>().SetTrigger("Reveal");
            InGameController.Instance.solve_counter--;
        }

        // On the player's turn, the letter is copied into gameWord and taken out of correctWord.
        // index-- checks the same index again, so if the removal shifts later entries down, none
        // is skipped.
        if (InGameController.Instance.playerTurn)
        {
            for (var index = 0; index < InGameController.Instance.correctWord.Count; index++)
            {
                var correctLetter = InGameController.Instance.correctWord[index];
                if (name == correctLetter)
                {
                    InGameController.Instance.gameWord[index] = name;
                    Debug.Log(InGameController.Instance.gameWord[index] + " was added to index " + index);
                    InGameController.Instance.RemoveLetterFromCorrect(index);
                    index--;
                }
            }
            NGram.instance.selectedLetters.Add(name);
        }

        // For a vowel, the message depends on whether another vowel is affordable and still
        // hidden, and whether consonants remain. If no further vowel is possible, the vowel
        // buttons and VowelButton are locked. Outside free play the vowel price is charged.
        if (InGameController.Instance.CheckIsA(name, "vowels", false))
        {
            if (RevampedGameManager.Instance().inGameCurrency >= Category.vowelGoldRequired
                    && vowel_counter < RevampedCreateTiles.word_vol.Count)
            {
                if (cons_counter >= RevampedCreateTiles.word_con.Count)
                {
                    RevampedGameManager.Instance().normalMessage = "Betul! Beli vokal atau selesaikan";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                }
                else
                {
                    RevampedGameManager.Instance().normalMessage = "Betul! Beli vokal, selesaikan atau putar lagi";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                }
            }
            else
            {
                if (cons_counter >= RevampedCreateTiles.word_con.Count)
                {
                    RevampedGameManager.Instance().normalMessage = "Betul! Peluang anda untuk selesaikan";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                }
                else
                {
                    RevampedGameManager.Instance().normalMessage = "Betul! Selesaikan atau putar lagi";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                }

                for (var index = 0; index < vowels.Length; index++)
                {
                    var vol = vowels[index];
                    RevampedSetClickable.Disable(vol + " Button");
                }

                RevampedSetClickable.Disable("VowelButton");
            }
            if (!freeplay)
                ProcessGold("BuyVowel");

            // Vowel letter buttons are locked after any vowel pick, whichever branch ran above.
            for (var index = 0; index < vowels.Length; index++)
            {
                var vol = vowels[index];
                RevampedSetClickable.Disable(vol + " Button");
            }
        }

        // On a hit the prize is paid and Solve is enabled on the player's turn. VowelButton stays
        // usable only if the balance covers a vowel, at least one of the five vowels is unused,
        // the word still hides a vowel, and the word is not complete.
        if (tiles.Length > 0)
        {
            if (!freeplay)
            {
                SoundManager.instance.PlaySFX("Correct");
                ProcessGold("NotFreePlayCorrect");
            }
            else
                ProcessGold("FreePlayCorrect");
            if (InGameController.Instance.playerTurn)
            {
                RevampedSetClickable.Enable("SolveButton");
            }
            if (RevampedGameManager.Instance().inGameCurrency >= Category.vowelGoldRequired)
            {
                if (!used.Contains("A") || !used.Contains("E") || !used.Contains("I")
                        || !used.Contains("O") || !used.Contains("U"))
                {
                    if (vowel_counter < RevampedCreateTiles.word_vol.Count
                            && currentSolved != RevampedCreateTiles.wordLength)
                    {
                        if (InGameController.Instance.playerTurn)
                        {
                            RevampedSetClickable.Enable("VowelButton");
                        }
                        if (cons_counter >= RevampedCreateTiles.word_con.Count)
                        {
                            RevampedGameManager.Instance().normalMessage = "Betul! Beli vokal atau selesaikan";
                            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                        }
                        else
                        {
                            RevampedGameManager.Instance().normalMessage = "Betul! Beli vokal, selesaikan atau putar lagi";
                            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                        }
                    }
                    else
                    {
                        if (cons_counter >= RevampedCreateTiles.word_con.Count)
                        {
                            RevampedGameManager.Instance().normalMessage = "Betul! Peluang anda untuk selesaikan";
                            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                        }
                        else
                        {
                            RevampedGameManager.Instance().normalMessage = "Betul! Selesaikan atau putar lagi";
                            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                        }

                        RevampedSetClickable.Disable("VowelButton");
                    }
                }
                else
                {
                    if (cons_counter >= RevampedCreateTiles.word_con.Count)
                    {
                        RevampedGameManager.Instance().normalMessage = "Betul! Peluang anda untuk selesaikan";
                        RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                    }
                    else
                    {
                        RevampedGameManager.Instance().normalMessage = "Betul! Selesaikan atau putar lagi";
                        RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                    }

                    RevampedSetClickable.Disable("VowelButton");
                }
            }
            else
            {
                if (cons_counter >= RevampedCreateTiles.word_con.Count)
                {
                    RevampedGameManager.Instance().normalMessage = "Betul! Peluang anda untuk selesaikan";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                }
                else
                {
                    RevampedGameManager.Instance().normalMessage = "Betul! Selesaikan atau putar lagi";
                    RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                }

                RevampedSetClickable.Disable("VowelButton");
            }

            // Relocks every letter picked so far, whatever the branches above enabled.
            foreach (var alphs in used)
                RevampedSetClickable.Disable(alphs + " Button");
        }
        else
        {
            // On a miss outside free play, the turn passes only if it was the player's; the
            // message then names allPlayersName[1], and otherwise allPlayersName[0]. The wrong
            // message shows for three seconds through MessageBar.
            if (!freeplay)
            {
                int currentPlayerTurn = 0;

                if (InGameController.Instance.playerTurn)
                {
                    currentPlayerTurn = 1;
                    InGameController.Instance.DetermineTurn(InGameController.Instance.playerTurn);
                }

                SoundManager.instance.PlaySFX("Wrong");
                RevampedGameManager.Instance().normalMessage = "Giliran " + RevampedPlayer.allPlayersName[currentPlayerTurn];
                RevampedGameManager.Instance().wrongMessage = "Tidak ada " + name;
                MessageBar.SwitchText(true);
                RevampedSetClickable.Disable("VowelButton");
                for (var index = 0; index < vowels.Length; index++)
                {
                    var vol = vowels[index];
                    RevampedSetClickable.Disable(vol + " Button");
                }
            }
            else
            {
                // A miss in free play uses up the free pick: freeplay is cleared and the player is
                // asked to spin again.
                RevampedGameManager.Instance().normalMessage = "Putar lagi";
                RevampedGameManager.Instance().wrongMessage = "Tidak ada " + name;
                MessageBar.SwitchText(true);
                freeplay = false;
            }
        }


        // On the player's turn, Spin is offered while consonants remain hidden and the word is
        // incomplete; failing that, VowelButton is offered under the same vowel rules as above.
        // Solve is always enabled.
        if (InGameController.Instance.playerTurn)
        {
            if (cons_counter < RevampedCreateTiles.word_con.Count
                    & currentSolved != RevampedCreateTiles.wordLength)
            {
                RevampedSetClickable.Enable("SpinButton");
            }
            else if (RevampedGameManager.Instance().inGameCurrency >= Category.vowelGoldRequired)
            {
                if (!used.Contains("A") || !used.Contains("E") || !used.Contains("I")
                        || !used.Contains("O") || !used.Contains("U"))
                {
                    if (vowel_counter < RevampedCreateTiles.word_vol.Count && currentSolved != RevampedCreateTiles.wordLength
                            && InGameController.Instance.playerTurn)
                    {
                        RevampedSetClickable.Enable("VowelButton");
                    }
                }
            }
            RevampedSetClickable.Enable("SolveButton");
        }

        // The prize is used up by each pick, so the next one needs a new value.
        RevampedGameUI.currentPrize = 0;

        // All consonant buttons are locked after every pick.
        for (var index = 0; index < consonants.Length; index++)
        {
            var cons = consonants[index];
            RevampedSetClickable.Disable(cons.ToUpper() + " Button");
        }

        // A complete word stops the timer, announces the current player as winner and locks the
        // controls. On the player's turn, every doubleUpCount-th win pauses the timer and shows
        // the double-up panel after 2 s; otherwise SetWin runs. On any other turn SetLose runs.
        if (currentSolved == RevampedCreateTiles.wordLength)
        {
            Timer.timerEnabled = false;
            RevampedGameManager.Instance().normalMessage = RevampedPlayer.allPlayersName[RevampedPlayer.currentPlayer] + " menang!";
            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
            RevampedSetClickable.Disable("SpinButton");
            RevampedSetClickable.Disable("SolveButton");
            RevampedSetClickable.Disable("VowelButton");

            for (var index = 0; index < vowels.Length; index++)
            {
                var vol = vowels[index];
                RevampedSetClickable.Disable(vol + " Button");
            }

            if (InGameController.Instance.playerTurn)
            {
                int totalScore = RevampedGameManager.Instance().jackpot ? Category.jackpotScore : 0;
                Debug.Log("Jackpot: " + RevampedGameManager.Instance().jackpot);
                Debug.Log("Total original winnings: " + (Category.winScore + totalScore));

                AdManager.Instance.currentDoubleUpCount++;
                if (AdManager.Instance.currentDoubleUpCount == AdManager.Instance.doubleUpCount)
                {
                    Timer.Instance().SetPauseTimer(true);
                    AdManager.Instance.SetHighScorePrefs(Category.winScore + totalScore);
                    RevampedGameManager.Instance().Invoke("ShowDoubleUpPanel", 2f);
                    AdManager.Instance.currentDoubleUpCount = 0;
                    // The integer overload of Random.Range excludes the maximum, so the next
                    // double-up comes after 2, 3 or 4 wins.
                    AdManager.Instance.doubleUpCount = UnityEngine.Random.Range(2, 5);
                }
                else
                {
                    RevampedGameManager.Instance().Invoke("SetWin", 2f);
                }
            }
            else
            {
                RevampedGameManager.Instance().Invoke("SetLose", 2f);
            }
        }
        // bonusShield counts for one pick only.
        RevampedGameManager.Instance().bonusShield = false;
    }

    /// <summary>
    /// Collects the distinct letters of tiles that are not yet revealed. If exactly one letter
    /// remains, the prize is set to 5000. Otherwise one letter is dropped at random and every other
    /// one is revealed, so with C, A and T hidden, two of them are shown and one stays hidden.
    /// </summary>
    public static void RemainingLetterFromWords()
    {
        var theRemainLetter = new List<string>();
        for (var i = 0; i < RevampedCreateTiles.spawnedBlock.Count; i++)
        {
            if (!RevampedCreateTiles.spawnedBlock[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile"))
            {
                if (theRemainLetter.Count == 0)
                    theRemainLetter.Add(RevampedCreateTiles.spawnedBlock[i].tag[0].ToString());
                else
                {
                    // A letter is added only if absent, so the list stays distinct however many
                    // tiles share a letter.
                    for (var j = 0; j < theRemainLetter.Count; j++)
                    {
                        if (!theRemainLetter.Contains(RevampedCreateTiles.spawnedBlock[i].tag[0].ToString()))
                            theRemainLetter.Add(RevampedCreateTiles.spawnedBlock[i].tag[0].ToString());
                    }
                }
            }
        }
        Debug.Log("Remain Letter " + theRemainLetter.Count);
        if (theRemainLetter.Count == 1)
        {
            RevampedGameUI.currentPrize = 5000;
        } else
        {
            var randomIndex = UnityEngine.Random.Range(0, theRemainLetter.Count);

            theRemainLetter.RemoveAt(randomIndex);

            for (var index = 0; index < theRemainLetter.Count; index++)
            {
                RandomShowAlphabetAtStart(theRemainLetter[index]);
                InGameController.Instance.UpdateJackpotWord(theRemainLetter[index]);
            }
        }

    }

    /// <summary>
    /// Reveals a letter the way AlphabetPress does, but with no scoring, messages or turn handling.
    /// It also records the letter through UpdateSelectedLetter and passes true to CheckIsA.
    /// </summary>
    public static void RandomShowAlphabetAtStart(string name)
    {
        RevampedSetClickable.Disable(name + " Button");
        InGameController.Instance.UpdateSelectedLetter(name);
        used.Add(name);
        used_counter++;
        var tagName = name + " Tile";

        tiles = GameObject.FindGameObjectsWithTag(tagName);
        currentSolved = currentSolved + tiles.Length;
        if (tiles.Length > 0)
        {
            if (InGameController.Instance.CheckIsA(name, "vowels", true))
                vowel_counter++;
            else
                cons_counter++;
        }

        foreach (var tile in tiles)
        {
            tile.GetComponent<Animator>().SetTrigger("Reveal");
            InGameController.Instance.solve_counter--;
        }

        // Spin is locked when this CheckIsA call, with no letter, returns false.
        if (!InGameController.Instance.CheckIsA(null, "consonants", true))
            RevampedSetClickable.Disable("SpinButton");

    }
}
