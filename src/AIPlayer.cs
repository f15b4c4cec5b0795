/*
 * Drives a computer opponent in a wheel-spinning word game, kept as a single scene instance.
 * Update polls each frame and calls UpdateGameState only when currentAction is set and no
 * coroutine has Processing raised, moving the AI through Idle, Think and Execute. Think chooses a
 * strategy and leaves a letter in NGram.instance.CurrentSelectedLetter plus an action in
 * currentAction. Execute then buys that vowel or spins for that consonant, reveals matches and
 * sets Remove, which returns the AI to Idle. Wheel outcomes pass between components as strings in
 * InGameController.Instance.wheelResult, and DetermineResult is one writer of them.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AIPlayer : MonoBehaviour
{

    /// <summary>
    /// Held as a field rather than a property so that statements such as aiData.Gold -= cost change
    /// the stored struct in place.
    /// </summary>
    public AIPlayerData aiData;
    /// <summary>
    /// The trigger Update watches: None stops polling, and each phase writes the next action here
    /// for UpdateGameState to react to.
    /// </summary>
    public AIAction currentAction = AIAction.None;
    [HideInInspector] public Sprite aiAvatar;
    public string aiName;
    /// <summary>
    /// Set when a revealed letter matches or a Bonus lands; cleared when Think starts and on a
    /// Jackpot.
    /// </summary>
    public bool allowNextGuess = false;
    /// <summary>
    /// Counts retries after a vowel could not be bought or a letter was already chosen; at 5 or
    /// more those paths fall back to PickCorrectLetter.
    /// </summary>
    public int repackingCount = 0;

    /// <summary>
    /// Wheel-outcome amounts: DetermineResult fills loseAmount and gainAmount, and Execute applies
    /// them to gold; shieldAmount is spent one per Bankrupt instead of halving gold.
    /// </summary>
    public int loseAmount;
    public int gainAmount;
    public int shieldAmount;

    /// <summary>
    /// The 24 wheel segments DetermineResult draws from with equal odds. An entry is a plain
    /// amount, a keyword, or a tag and an amount joined by a comma, and only the part before the
    /// comma picks the branch.
    /// </summary>
    public string[] spinResults = new string[]
    {
        "Bankrupt",
        "2500",
        "700",
        "500",
        "LostTurn,200",
        "900",
        "7,700",
        "6,600",
        "800",
        "250",
        "LostTurn,650",
        "750",
        "500",
        "600",
        "800",
        "700",
        "LostTurn,800",
		"650",
		"900",
		"850",
		"500",
		"650",
		"7,100",
        "Jackpot"
    };
    
    /// <summary>
    /// Singleton reference that Awake sets; Execute also reads shieldAmount through it.
    /// </summary>
    public static AIPlayer Instance { get; set; }
    public AIState CurrentState { get; set; }
    /// <summary>
    /// True while Think or Execute runs, so Update does not start a second phase over a running
    /// one.
    /// </summary>
    public bool Processing { get; set; }

    private void Awake()
    {
        //If there is no instance, set the Instance to this
        if (Instance == null)
            Instance = this;

        //Else, destroy extra instances
        if (Instance != this)
        {
            // Destroys the whole GameObject of a duplicate, not just this component, so only the
            // first AIPlayer survives.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Resets the AI's stats and puts it in Idle. randNum is 0 or 1 because the int overload of
    /// Random.Range excludes its upper bound, and the same index goes to both generators so the
    /// avatar and the name are chosen together.
    /// </summary>
    public void CreateAI(float correctPercentage, int gold)
    {
        aiData = new AIPlayerData(correctPercentage, gold);
        CurrentState = AIState.Idle;

        var randNum = UnityEngine.Random.Range(0, 2);
        aiAvatar = AIManager.Instance.GenerateAvatar(randNum);
        aiName = AIManager.Instance.GenerateName(randNum);
    }

    /// <summary>
    /// Destroys the singleton's object, whichever AIPlayer this is called on.
    /// </summary>
    public void DestroyAI()
    {
        if (Instance != null)
        {
            Destroy(Instance.gameObject);
        }
    }

    private void Update()
    {
        if (currentAction != AIAction.None && !Processing)
        {
            UpdateGameState();
        }
    }

    public void UpdateGameState()
    {
        // Each transition fires only on one state-and-action pair, and any other pair is ignored
        // until the running coroutine changes the action.
        switch (CurrentState)
        {
            case AIState.Idle:
                if (currentAction == AIAction.Think)
                {
                    // With no missing letters left, clearing the action stops Update from polling,
                    // so the AI stays in Idle.
                    if (InGameController.Instance.currentMissingLetter > 0)
                    {
                        CurrentState = AIState.Think;
                        StartCoroutine(Think());
                    }
                    else
                    {
                        currentAction = AIAction.None;
                    }
                }
                break;
            case AIState.Think:
                // Think has finished once it writes one of these four actions; Execute gets a copy
                // of the action, so later changes to currentAction do not alter that run.
                if (currentAction == AIAction.Pick || currentAction == AIAction.Solve || currentAction == AIAction.Ngram || currentAction == AIAction.WordProbability)
                {
                    CurrentState = AIState.Execute;
                    StartCoroutine(Execute(currentAction));
                }
                break;
            case AIState.Execute:
                // Remove comes from Execute once a letter is handled; the state drops to Idle
                // before removal starts, so the next Think action starts a new turn.
                if (currentAction == AIAction.Remove)
                {
                    CurrentState = AIState.Idle;
                    StartCoroutine(InGameController.Instance.RemoveSelectedLetter());
                }
                break;
        }
    }

    /// <summary>
    /// Waits one second, then picks exactly one of five strategies in order, so an earlier match
    /// hides later ones. Example with totalMissingLetter 8 (quarter is 2): 3 missing goes to
    /// strategy 4; 2 missing with CorrectPercentage 30 goes to strategy 3; 2 missing with 20 falls
    /// through to strategy 5.
    /// </summary>
    public IEnumerator Think()
    {
        yield return new WaitForSeconds(1f);
        allowNextGuess = false;

		Debug.Log("[ Start Thinking Phase ]");
        Processing = true;
        List<string> word = InGameController.Instance.gameWord;
        var displayedWord = string.Join(" ", word.ToArray());
        Debug.Log("AI Think Phase: Current Missing Letter on word: (" + displayedWord + ") is " + InGameController.Instance.currentMissingLetter + ".");

        //============================================================================
        // Strategy 1: If a consonant already exists and AI doesn't have enough coins
        if (InGameController.Instance.currentMissingLetter > 0f && !InGameController.Instance.CheckIsA(null, "consonants", true) && aiData.Gold < Category.vowelGoldRequired)
        {
            // State and action are cleared before solving, so after Processing drops Update has
            // nothing to react to.
            CurrentState = AIState.Idle;
            currentAction = AIAction.None;
            yield return StartCoroutine(RevampedSolve.instance.Solve());
        }
        //============================================================================
        // Strategy 2: If there's only 1 alphabet left, and AI is good enough, instantly solver <= 1 missing letter
        else if (InGameController.Instance.alphabetNumbers == 1 && aiData.CorrectPercentage >= 25f)
        {
            Debug.Log("Only one letter remaining. AI solving.");
            CurrentState = AIState.Idle;
            currentAction = AIAction.None;
            yield return StartCoroutine(RevampedSolve.instance.Solve());
        }
        //============================================================================
        // Strategy 3: If there are less than 1/4 remaining letters, and AI has sufficient hit rate
        else if (InGameController.Instance.currentMissingLetter <= InGameController.Instance.totalMissingLetter * 0.25f && aiData.CorrectPercentage >= 25f)
        {
            Debug.Log("Less than 1/4 remaining letters. AI will pick the correct letter.");
            CurrentState = AIState.Execute;
            // Execute runs right here rather than through Update, and it raises and lowers
            // Processing itself.
            yield return StartCoroutine(Execute(AIAction.Solve));
        }
        //============================================================================
        // Strategy 4: If there are still more than 1/4 remaining letters, run two random iterations
        else if (InGameController.Instance.currentMissingLetter > InGameController.Instance.totalMissingLetter * 0.25f)
        {
            Debug.Log("The missing letter > initial total missing letter.");
            // Unlike strategies 1 to 3, this and the fallback only choose the next action and
            // leave execution to Update.
            yield return StartCoroutine(ThinkFirstPhase(aiData.CorrectPercentage));
        }
        //============================================================================
        // Strategy 5: Pick letter based on probability (Fallback)
        else
        {
            yield return StartCoroutine(NGram.instance.WordProbability());
            // The action is set after WordProbability finishes, so Update never reacts to an
            // action before its letter is chosen.
            currentAction = AIAction.WordProbability;
        }

        Processing = false;
        Debug.Log("[ Finish Thinking Phase ]");
    }

    /// <summary>
    /// First roll: a uniform value in 0 to 100 at or below the percentage succeeds, so 60 means
    /// about a 60% chance. On success Range(0, 4) gives 0 to 3, so a quarter of successes solve and
    /// three quarters pick a correct letter.
    /// </summary>
    private IEnumerator ThinkFirstPhase(float currentCorrectPercentage)
    {
        float random = UnityEngine.Random.Range(0f, 100f);
        Debug.Log("The random number on FIRST PHASE is: " + random + " | The AI correct max value is: " + currentCorrectPercentage);
        if (random <= currentCorrectPercentage && aiData.CorrectPercentage >= 25f)
        {
            int SolveOrPick = UnityEngine.Random.Range(0, 4);
            if (SolveOrPick == 0)
            {
                Debug.LogWarning("The AI will now SOLVE the word.");
                // No letter is picked here, because the Solve branch of Execute picks its own
                // letters in a loop.
                currentAction = AIAction.Solve;
            }
            else
            {
                Debug.LogWarning("The AI will now PICK a CORRECT letter.");
                yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
                currentAction = AIAction.Pick;
            }
        }
        else
        {
            Debug.Log("The AI will now proceed to the Think second phase");
            yield return StartCoroutine(ThinkSecondPhase());
        }
    }

    /// <summary>
    /// Second roll with a fresh number. On failure the AI uses N-gram selection while unselected
    /// letters remain, else word probability; with CorrectPercentage below 25 both checks fail and
    /// it always uses word probability.
    /// </summary>
    private IEnumerator ThinkSecondPhase()
    {
        float random = UnityEngine.Random.Range(0f, 100f);
        Debug.Log("The random number on SECOND PHASE is: " + random + " | The AI correct max value is: " + aiData.CorrectPercentage);
        if (random <= aiData.CorrectPercentage && aiData.CorrectPercentage >= 25f)
        {
            Debug.LogWarning("The AI will now PICK a CORRECT letter.");
            yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
            currentAction = AIAction.Pick;
            yield return null;
        }
        else if (InGameController.Instance.notSelected.Count > 0 && aiData.CorrectPercentage >= 25f)
        {
            Debug.LogWarning("The AI will now begin N-gram Selection.");
            yield return StartCoroutine(NGram.instance.NGramIndexSelection());
            currentAction = AIAction.Ngram;
            yield return null;
        }
        else
        {
            yield return StartCoroutine(NGram.instance.WordProbability());
            currentAction = AIAction.WordProbability;
        }
    }

    /// <summary>
    /// Handles the chosen letter. A new vowel is bought if gold allows, a new consonant spins the
    /// wheel and reacts to the outcome, and either ends by setting Remove. A vowel it cannot
    /// afford, or a letter already chosen, picks a new letter and returns to Think while leaving
    /// currentAction alone, so Update sends it straight back here.
    /// </summary>
    private IEnumerator Execute(AIAction action)
    {
        Debug.Log("[ Start Execute Phase ]");
        Processing = true;

		if (action == AIAction.Solve)
        {
            // Recheck the vowels condition on each iteration
            // If AI gold is below the vowel cost, keep picking until a consonant comes up
            bool continueLoop = true;
            // continueLoop never becomes false, so the loop ends only through the two breaks: on a
            // consonant, or on a vowel the AI can afford.
            do
            {
                yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
                Debug.Log("Solve loop");
                if (aiData.Gold < Category.vowelGoldRequired && InGameController.Instance.CheckIsA(NGram.instance.CurrentSelectedLetter, "vowels"))
                {
                    continueLoop = true;
                }
                else if (aiData.Gold >= Category.vowelGoldRequired && InGameController.Instance.CheckIsA(NGram.instance.CurrentSelectedLetter, "vowels"))
                {
                    break;
                }
                else if (!InGameController.Instance.CheckIsA(NGram.instance.CurrentSelectedLetter, "vowels"))
                {
                    break;
                }
            }
            while (continueLoop);
        }

        // A false result means the letter is still new; the outer else covers letters already
        // taken.
        if (!InGameController.Instance.CheckForSelectedLetter(NGram.instance.CurrentSelectedLetter))
        {
            if (InGameController.Instance.CheckIsA(NGram.instance.CurrentSelectedLetter, "vowels"))
            {
                if (aiData.Gold >= Category.vowelGoldRequired)
                {
                    yield return new WaitForSeconds(1f);
                    // Cost is deducted before the reveal; score slot 1 is the one this class
                    // writes the AI's gold to.
                    aiData.Gold -= Category.vowelGoldRequired;
                    RevampedPlayer.allPlayersScore[1].text = (aiData.Gold).ToString("n0");

                    for (int l = 0; l < InGameController.Instance.correctWord.Count; l++)
                    {
                        if (NGram.instance.CurrentSelectedLetter == InGameController.Instance.correctWord[l])
                        {
                            allowNextGuess = true;
                            InGameController.Instance.wheelResult = "0";

                            yield return StartCoroutine(InGameController.Instance.UpdateWord());

                            // Resetting l after each reveal makes the scan start again; the loop
                            // increment moves it to index 1 before the next comparison.
                            l = 0;
                        }
                    }

                    // Marks the letter used and rebuilds the candidate pool before Remove hands
                    // control back.
                    RevampedShowAlphabets.AlphabetPress(NGram.instance.CurrentSelectedLetter);
                    InGameController.Instance.GeneratePossibleSelections();
                    Debug.Log("Removing Letter");
                    currentAction = AIAction.Remove;
                }
                else
                {
                    if (action == AIAction.Pick)
                    {
                        yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
                        CurrentState = AIState.Think;
                    }
                    else if (action == AIAction.Ngram && InGameController.Instance.notSelected.Count > 0)
                    {
                        // Retries share one counter with the other branches, so five failures of
                        // any kind switch to PickCorrectLetter.
                        repackingCount += 1;

                        if (repackingCount >= 5)
                        {
                            Debug.LogWarning("5 attempts have been made.");
                            yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
                            CurrentState = AIState.Think;
                        }
                        else
                        {
                            yield return StartCoroutine(NGram.instance.NGramIndexSelection());
                            CurrentState = AIState.Think;
                        }
                    }
                    else
                    {
                        repackingCount += 1;

                        if (repackingCount >= 5)
                        {
                            Debug.LogWarning("5 attempts have been made.");
                            yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
                            CurrentState = AIState.Think;
                        }
                        else
                        {
                            Debug.LogWarning("5 attempts have been made.");
                            yield return StartCoroutine(NGram.instance.WordProbability());
                            CurrentState = AIState.Think;
                        }
                    }
                }
            }
            else
            {
                RevampedGameUI.Instance.SpinButton();
                // The game runs at double speed while the wheel spins and returns to normal speed
                // once a result arrives.
                Time.timeScale = 2f;
                Debug.Log("Waiting for wheel spinning result.");
                // Waits until some other code writes a non-empty wheelResult; the branches below
                // match on its exact text.
                yield return new WaitUntil(() => InGameController.Instance.wheelResult != string.Empty);
                Debug.Log("After wait for spin");
                Time.timeScale = 1f;

                if (InGameController.Instance.wheelResult == "Bankrupt")
                {
                    Debug.Log("Entered.");
                    RevampedPointer.Instance.Bankrupt("AI");
                    if (shieldAmount == 0)
                    {
                        // Integer division rounds down, so 1,501 gold becomes 750.
                        aiData.Gold /= 2;
                    }
                    else
                    {
                        Debug.Log("AI gold: " + aiData.Gold);
                        Instance.shieldAmount -= 1;
                        InGameController.Instance.AIShieldText.text = Instance.shieldAmount.ToString();
                    }
                }
                else if (InGameController.Instance.wheelResult == "LostTurn")
                {
                    // The loss is floored at zero: 300 gold with a loseAmount of 400 gives 0, and
                    // an exact match also lands on 0.
                    if (aiData.Gold - loseAmount > 0)
                    {
                        aiData.Gold -= loseAmount;
                    }
                    else
                    {
                        aiData.Gold = 0;
                    }

                    RevampedPlayer.allPlayersScore[1].text = (aiData.Gold).ToString("n0");
                }
                else if (InGameController.Instance.wheelResult == "Bonus")
                {
                    aiData.Gold += gainAmount;
                    RevampedPlayer.allPlayersScore[1].text = (aiData.Gold).ToString("n0");
                    allowNextGuess = true;
                    Debug.Log("AI gain Bonus! the AI will have another turn.");
                }
                else if (InGameController.Instance.wheelResult == "Jackpot")
                {
                    allowNextGuess = false;
                    Debug.Log("AI landed on the Jackpot! AI will auto-resolve and end the game.");
                }
                else
                {
                    // Plain amounts and any value not named above, "BonusShield" included, end up
                    // here and reveal every match of the letter.
                    yield return new WaitForSeconds(1f);

                    for (int l = 0; l < InGameController.Instance.correctWord.Count; l++)
                    {
                        if (NGram.instance.CurrentSelectedLetter == InGameController.Instance.correctWord[l])
                        {
                            allowNextGuess = true;
                            l = 0;
                            yield return StartCoroutine(InGameController.Instance.UpdateWord());
                        }
                    }
                    
                    RevampedShowAlphabets.AlphabetPress(NGram.instance.CurrentSelectedLetter);
                    InGameController.Instance.GeneratePossibleSelections();
                }
                Debug.Log("Removing Letter");
                // Set after every wheel outcome, including Bankrupt and Jackpot, so the letter is
                // always removed before the next turn.
                currentAction = AIAction.Remove;
            }
        }
        else
        {
            // The letter was already chosen: counts a retry and picks again, returning to Think so
            // Update runs Execute again with the unchanged action.
            repackingCount += 1;

            if (repackingCount >= 5)
            {
                Debug.LogWarning("5 attempts have been made.");
                yield return StartCoroutine(RevampedSolve.instance.PickCorrectLetter());
                CurrentState = AIState.Think;
            }
            else
            {
                yield return StartCoroutine(NGram.instance.WordProbability());
                CurrentState = AIState.Think;
            }
        }
        Processing = false;
        Debug.Log("[ Finish Execute Phase ]");
    }

    /// <summary>
    /// Pauses the timer, shows a status message with the AI's name, waits two seconds and draws a
    /// segment. It turns the segment into a wheelResult string and updates loseAmount, gainAmount
    /// or the message. Every amount is multiplied by Category.categoryIndex.
    /// </summary>
    private IEnumerator DetermineResult()
    {
        Timer.Instance().SetPauseTimer(true);

        RevampedGameManager.Instance().normalMessage = (aiName) + " sedang putar roda...";
        RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;

        yield return new WaitForSeconds(2f);

        int randResult = UnityEngine.Random.Range(0, spinResults.Length);
        // RemoveEmptyEntries drops empty pieces; a plain amount gives one element, a comma entry
        // two.
        string[] result = spinResults[randResult].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        if (result[0] == "LostTurn")
        {
            SoundManager.instance.PlaySFX("Aww");
            // Example: "LostTurn,650" with categoryIndex 2 sets loseAmount to 1300, and
            // wheelResult stays exactly "LostTurn", the text Execute checks for.
            loseAmount = int.Parse(result[1]) * Category.categoryIndex;
            InGameController.Instance.wheelResult = result[0];
            RevampedGameManager.Instance().normalMessage = (RevampedPlayer.allPlayersName[1]) + " terlepas giliran! Giliran " + (RevampedPlayer.allPlayersName[0]);
            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
        }
        else if (result[0] == "6")
        {
            // For segments tagged "6", categoryIndex 4 or 5 swaps the amount for "BonusShield";
            // otherwise the amount after the comma is scaled, e.g. 600 times 3 gives "1800".
            if(Category.categoryIndex == 4 || Category.categoryIndex == 5)
            {
                InGameController.Instance.wheelResult = "BonusShield";
                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat perisai bonus! Pilih satu konsonan.";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;

            }
            else
            {
                var resultAmount = int.Parse(result[1]) * Category.categoryIndex;
                InGameController.Instance.wheelResult = resultAmount.ToString();
                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat " + InGameController.Instance.wheelResult + " " + RevampedGameManager.Instance().currency + "! Pilih satu konsonan.";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;

            }
            
        }
        else if (result[0] == "7")
        {
            if (Category.gameType == 1)
            {
                
                // Range's int upper bound is exclusive, so the bonus is a multiple of 100 from 100
                // to 2400; the amount after the comma is ignored on this path.
                var bonusScore = UnityEngine.Random.Range(1, 25) * 100;

                Debug.Log("AI");
                gainAmount = bonusScore;
                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat bonus, pusingan percuma";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
                InGameController.Instance.wheelResult = "Bonus";
            }
            else
            {
                var resultAmount = int.Parse(result[1]) * Category.categoryIndex;
                InGameController.Instance.wheelResult = resultAmount.ToString();

                RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat " + InGameController.Instance.wheelResult + " " + RevampedGameManager.Instance().currency + "! Pilih satu konsonan.";
                RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
            }
        }
        else if (result[0] == "Jackpot")
        {
            SoundManager.instance.PlaySFX("Jackpot");
            RevampedShowAlphabets.RemainingLetterFromWords();
            InGameController.Instance.wheelResult = result[0];
            // The remaining letters are handled first, and SolveLastLetter is called by name two
            // seconds later through Unity's Invoke.
            InGameController.Instance.Invoke("SolveLastLetter", 2f);
        }
        else if (result[0] == "Bankrupt")
        {
            SoundManager.instance.PlaySFX("Bankrupt");
            InGameController.Instance.wheelResult = result[0];
        }
        else
        {
            // Any other entry must be a bare number; "2500" with categoryIndex 3 becomes "7500".
            var resultAmount = int.Parse(result[0]) * Category.categoryIndex;
            InGameController.Instance.wheelResult = resultAmount.ToString();
            RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat " + InGameController.Instance.wheelResult + " " + RevampedGameManager.Instance().currency + "! Pilih satu konsonan.";
            RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;
        }
    }

    /// <summary>
    /// Per-match AI stats: CorrectPercentage, on a 0 to 100 scale, is compared against the random
    /// rolls and the 25 threshold, and Gold is the AI's spendable balance.
    /// </summary>
    [Serializable]
    public struct AIPlayerData
    {

        public float CorrectPercentage { get; set; }
        public int Gold { get; set; }

        public AIPlayerData(float correctRatio, int gold)
        {
            CorrectPercentage = correctRatio;
            Gold = gold;
        }
    }
}
