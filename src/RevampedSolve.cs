/*
 * Checks full-word solve attempts and runs the computer-side solve. Enter passes solve_enter, as
 * built by RevampedShowAlphabets.SolveEntry, to SolveIt, which runs solveItDelay as a coroutine on
 * the single kept instance. A match reveals the rest of the word, rewards the player and schedules
 * the win or double-up panel; a mismatch passes the turn and clears the typed tiles. Both paths
 * reset the typing cursor and bonusShield.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RevampedSolve : MonoBehaviour
{
    public static RevampedSolve instance;
    public static string solve_enter = string.Empty;

    void Start()
    {
        RevampedSetClickable.Disable("EnterButton");
    }

    void Awake()
    {
        // The first instance is kept and later ones destroy their GameObject; the static SolveIt
        // needs this instance to host its coroutine.
        if (instance == null)
        {
            instance = this;
        }
        if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Enter()
    {
        SolveIt(solve_enter);
        RevampedSetClickable.Disable("BackspaceButton");
        RevampedSetClickable.Disable("EnterButton");
        SoundManager.instance.PlaySFX("Button");
    }

    public static void SolveIt(string value)
    {
        instance.StartCoroutine(solveItDelay(value));
    }

    public static IEnumerator solveItDelay(string solvedvalue)
    {
        Timer.Instance().ResetImage();
        RevampedMoveBox.HideKeyboard();
        Debug.Log("SolvedAns " + solvedvalue);
        Debug.Log("WordToSolve " + RevampedCreateTiles.word_to_solve);

        // An exact, case-sensitive string match against word_to_solve decides the attempt.
        if (solvedvalue == RevampedCreateTiles.word_to_solve)
        {
            Timer.timerEnabled = false;
            RevampedGameManager.Instance().normalMessage = RevampedPlayer.allPlayersName[RevampedPlayer.currentPlayer] + " menang!";
            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
            int newScore;

            if (RevampedGameManager.Instance().jackpot)
            {
                newScore = RevampedGameManager.Instance().inGameCurrency + Category.winScore + Category.jackpotScore;
            }
            else
            {
                newScore = RevampedGameManager.Instance().inGameCurrency + Category.winScore;
            }

            // Reveals the remaining letters by tag; entries already blanked in correctWord are
            // skipped.
            foreach (var str in InGameController.Instance.correctWord)
            {
                if (str != string.Empty)
                {
                    var object_name = str + " Tile";
                    var tiles = GameObject.FindGameObjectsWithTag(object_name);
                    foreach (var tile in tiles)
                    {
                        tile.GetComponent<Animator>().SetTrigger("Reveal");
                    }
                }
            }

            // Rewards, the double-up count and the mission update apply only when the solver is
            // the player, not another player.
            if (InGameController.Instance.playerTurn)
            {
                if (RevampedGameManager.Instance().bonusShield)
                {
                    // additional shield if won
                    Inventory.Instance.SavedShield++;
                }

                Debug.Log("Player wins");
                int jackpotScore = RevampedGameManager.Instance().jackpot ? Category.jackpotScore : 0;
                Debug.Log("Jackpot: " + RevampedGameManager.Instance().jackpot);
                Debug.Log("Total winnings: " + (Category.winScore + jackpotScore));

                AdManager.Instance.currentDoubleUpCount++;
                // Same double-up rule as a completing pick in RevampedShowAlphabets: every
                // doubleUpCount-th win shows the panel after 2 s, then a new count of 2 to 4 is
                // drawn.
                if (AdManager.Instance.currentDoubleUpCount == AdManager.Instance.doubleUpCount)
                {
                    Timer.Instance().SetPauseTimer(true);
                    AdManager.Instance.SetHighScorePrefs(Category.winScore + jackpotScore);
                    RevampedGameManager.Instance().Invoke("ShowDoubleUpPanel", 2f);
                    AdManager.Instance.currentDoubleUpCount = 0;
                    AdManager.Instance.doubleUpCount = UnityEngine.Random.Range(2, 5);
                }
                else
                {
                    RevampedGameManager.Instance().Invoke("SetWin", 2f);
                }

                MissionCenter.UpdateMission("MissionSolve", 1);
            }

            // Waits one frame before the correct sound plays.
            yield return null;
           
            SoundManager.instance.PlaySFX("Correct");
        }
        else
        {
            // A wrong answer leaves solving mode, resets the timer and passes the turn; the
            // message names the player whose turn it now is.
            RevampedGameUI.ResetSolving();
            Timer.Instance().ResetTimer();
            InGameController.Instance.DetermineTurn(InGameController.Instance.playerTurn);
            RevampedGameManager.Instance().normalMessage = "Giliran " + RevampedPlayer.allPlayersName[RevampedPlayer.currentPlayer];
            RevampedGameManager.Instance().wrongMessage = "Jawapan Salah";
            MessageBar.SwitchText(true);
            SoundManager.instance.PlaySFX("WrongSolve");

            // Blanks typed letters over the first correctWord.Count tiles, and only where the
            // first child Text found is named SolveText.
            var i = 0;
            while (i < InGameController.Instance.correctWord.Count)
            {
                if (RevampedCreateTiles.spawnedBlock[i].GetComponentInChildren<Text>().name == "SolveText")
                {
                    RevampedCreateTiles.spawnedBlock[i].GetComponentInChildren<Text>().text = string.Empty;
                }
                i++;
            }
        }
        // The cursor returns to the first tile for the next attempt; solve_enter is left for
        // ResetVariable to clear.
        RevampedShowAlphabets.i = 0;
        RevampedGameManager.Instance().bonusShield = false;
    }

    public IEnumerator PickCorrectLetter()
    {
        do
        {
            // Draws again until it lands on a non-empty entry, so letters blanked out of
            // correctWord are never chosen.
            var randomAlphabet = UnityEngine.Random.Range(0, InGameController.Instance.correctWord.Count);
            NGram.instance.CurrentSelectedLetter = InGameController.Instance.correctWord[randomAlphabet].ToString();
        }
        while (NGram.instance.CurrentSelectedLetter == string.Empty);
        Debug.LogWarning("The selected letter by Correct is: " + NGram.instance.CurrentSelectedLetter);

        yield return null;
    }

    public static void ResetVariable()
    {
        solve_enter = string.Empty;
    }

    public IEnumerator Solve()
    {
        // The roll lies between 0 and 100. The solve succeeds whenever CorrectPercentage is above
        // 25, and otherwise only when the roll is below it; at 20 it succeeds on about one roll in
        // five.
        float randChance = UnityEngine.Random.Range(0.0f, 100.0f);

        //true
        if (AIPlayer.Instance.aiData.CorrectPercentage > 25 || randChance < AIPlayer.Instance.aiData.CorrectPercentage)
        {
            // Each distinct letter is pressed once through AlphabetPress, which reveals all its
            // tiles and scores the pick.
            foreach (var str in new System.Collections.Generic.HashSet<string>(InGameController.Instance.correctWord))
            {
                if (str != string.Empty)
                {
                    RevampedShowAlphabets.AlphabetPress(str);
                    var i = 0;
                    while (i < InGameController.Instance.correctWord.Count)
                    {
                        if (InGameController.Instance.correctWord[i] == str)
                        {
                            // Blanks every copy of the letter; the foreach runs over a copy of
                            // the distinct letters.
                            InGameController.Instance.correctWord[i] = string.Empty;
                        }
                        i++;
                    }
                }
            }
            SoundManager.instance.PlaySFX("Correct");
        }
		else
		{
			// A failed solve passes the turn and shows the wrong-answer message for three seconds.
			InGameController.Instance.DetermineTurn(InGameController.Instance.playerTurn);
			RevampedGameManager.Instance().normalMessage = "Giliran " + RevampedPlayer.allPlayersName[RevampedPlayer.currentPlayer];
			RevampedGameManager.Instance().wrongMessage = "Jawapan Salah";
			MessageBar.SwitchText(true);
			SoundManager.instance.PlaySFX("WrongSolve");
		}

        yield return null;
    }
}
