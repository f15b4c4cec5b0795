/*
 * Runs one round of a letter-guessing wheel game: it builds the answer from
 * RevampedCreateTiles.word_to_solve, reveals letters, passes turns between the human player and
 * the AI, and refreshes shared UI text. correctWord and gameWord are parallel lists by position.
 * Revealing a letter copies it into gameWord and blanks that slot in correctWord through
 * RemoveLetterFromCorrect, so an empty gameWord slot means hidden and an empty correctWord slot
 * means solved. InitCorrectWord must run before InitGameWord. An AI turn goes through
 * DetermineTurn, which calls GeneratePossibleSelections, then UpdateWord, then
 * RemoveSelectedLetter, which clears wheelResult and may pass the turn back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameController : MonoBehaviour 
{
    public Text AIShieldText;
    /// <summary>
    /// Count of distinct letters not yet revealed. InitCorrectWord and RemoveLetterFromCorrect
    /// change it together with alphabetNumbersList, so it equals that list's Count.
    /// </summary>
    public int alphabetNumbers = 0;
    public int solve_counter = 0;

    /// <summary>
    /// GeneratePossibleSelections rebuilds this as the number of hidden positions next to a
    /// revealed one; here it is only logged.
    /// </summary>
    private int possibleSelections = 0;

    public List<string> gameWord; // word to display upon game start
    public List<string> correctWord; // correct answer
    /// <summary>
    /// Distinct letters of the answer still unrevealed, each stored once. A letter leaves the list
    /// the first time any of its positions is revealed.
    /// </summary>
    public List<string> alphabetNumbersList { get; set; }
    /// <summary>
    /// GeneratePossibleSelections fills these: notSelected gets hidden indices beside a revealed
    /// letter, alreadyChecked gets the hidden indices visited, and notRevealed ends with only the
    /// hidden indices that qualified.
    /// </summary>
    public List<int> notSelected { get; set; }
    public List<int> alreadyChecked { get; set; }
    public List<int> notRevealed { get; set; }

    public string wheelResult = string.Empty;
    public bool playerTurn = true;

    /// <summary>
    /// totalMissingLetter counts every position of the word, including the one revealed at start.
    /// currentMissingLetter starts equal and drops by one per RemoveLetterFromCorrect, so BUKU with
    /// K shown gives 4 and 3.
    /// </summary>
    public float totalMissingLetter = 0;
    public float currentMissingLetter = 0;

    public static InGameController Instance;
    /// <summary>
    /// The first instance claims Instance and any later one destroys its GameObject. The property
    /// lists have no initializer, so they are created here.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        if (Instance != this)
        {
            Destroy(gameObject);
        }

        alphabetNumbersList = new List<string>();
        notSelected = new List<int>();
        alreadyChecked = new List<int>();
        notRevealed = new List<int>();
    }
    /// <summary>
    /// Appends each character of the uppercased word to correctWord as a one-character string and
    /// records each distinct character once. BUKU gives correctWord B,U,K,U, alphabetNumbersList
    /// B,U,K and alphabetNumbers 3. Nothing is cleared first, so a second call appends again.
    /// </summary>
    public void InitCorrectWord()
    {
        char temp;
        string word = RevampedCreateTiles.word_to_solve.ToUpper();
        for (int i = 0; i < word.Length; i++)
        {
            temp = word[i];
            correctWord.Add(temp.ToString());
            if (!alphabetNumbersList.Contains(temp.ToString()))
            {
                alphabetNumbers += 1;
                alphabetNumbersList.Add(temp.ToString());
            }
        }
    }

    /// <summary>
    /// Picks one starting letter, shows it through RevampedShowAlphabets, and builds gameWord with
    /// that letter at matching positions and empty strings elsewhere. Matching uses exact string
    /// comparison against correctWord's uppercase entries.
    /// </summary>
    public void InitGameWord()
    {
        string temp = RandomLetterFromWords(RevampedCreateTiles.word_to_solve);
        RevampedShowAlphabets.RandomShowAlphabetAtStart(temp);

        List<int> removable = new List<int>();
        int points = 0;

        for (int i = 0; i < correctWord.Count; i++)
        {
            totalMissingLetter += 1;
            if (correctWord[i] == temp)
            {
                gameWord.Add(correctWord[i]);
                removable.Add(i);
                points++;
            }
            else
            {
                gameWord.Add(string.Empty);
            }
        }

        currentMissingLetter = totalMissingLetter;

        // Blanking runs in a second pass, after gameWord is complete. After each
        // RemoveLetterFromCorrect, the i-- re-tests the same index, which is now empty and fails,
        // so the loop moves on.
        for (int i = 0; i < correctWord.Count; i++)
        {
            if ( correctWord[i] == temp)
            {
                RemoveLetterFromCorrect(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Rerolls a random index until CheckIsA does not class the character as a vowel. Integer
    /// Random.Range excludes its upper bound, so the index stays inside the string.
    /// </summary>
    private string RandomLetterFromWords(string words)
    {
        int rand = UnityEngine.Random.Range(0, words.Length);
        while (CheckIsA(words[rand].ToString(), "vowels", false))
        {
            rand = UnityEngine.Random.Range(0, words.Length);
        }
        return words[rand].ToString();
    }

    public void SpinWheel()
    {
        Debug.Log("THE WHEEL IS SPINNING");
        // The upper bound is excluded, so the result is 100 to 699. It is stored as text that
        // UpdateWord parses as the gold per matched letter.
        int rand = UnityEngine.Random.Range(100, 700);
        wheelResult = rand.ToString();
    }

    /// <summary>
    /// Each call blanks one slot and lowers currentMissingLetter by one. alphabetNumbers drops only
    /// for a letter's first occurrence, because after that the letter is gone from the list.
    /// </summary>
    public void RemoveLetterFromCorrect(int toRemove)
    {
        if (alphabetNumbersList.Contains(correctWord[toRemove]))
        {
            alphabetNumbersList.Remove(correctWord[toRemove]);
            alphabetNumbers -= 1;
        }
        correctWord[toRemove] = string.Empty;
        currentMissingLetter -= 1;
    }

    /// <summary>
    /// Applies the AI's current letter to every matching position. A numeric wheelResult adds that
    /// gold once per occurrence, so 300 with a letter found twice adds 600. BonusShield adds at
    /// most one shield. Any other non-numeric value makes int.Parse throw once a match is found.
    /// </summary>
    public IEnumerator UpdateWord()
    {
        int bonusShieldUpdateCount = 0;
        for (int i = 0; i < correctWord.Count; i++)
        {
            if (NGram.instance.CurrentSelectedLetter == Instance.correctWord[i])
            {
                if (wheelResult != "BonusShield")
                {
                    AIPlayer.Instance.aiData.Gold += int.Parse(wheelResult);
                }
                else if (bonusShieldUpdateCount == 0)
                {
                    AIPlayer.Instance.shieldAmount += 1;
                    AIShieldText.text = AIPlayer.Instance.shieldAmount.ToString();
                }
                
                Instance.gameWord[i] = NGram.instance.CurrentSelectedLetter;
                Debug.Log(Instance.gameWord[i] + " was added to index " + i);
                RemoveLetterFromCorrect(i);
                i--;
                // Counts matches, so the shield branch runs only for the first one.
                bonusShieldUpdateCount++;
            }
        }

        RevampedPlayer.allPlayersScore[1].text = AIPlayer.Instance.aiData.Gold.ToString("n0");
        // The only yield comes after all updates, so the whole method runs in the coroutine's
        // first step.
        yield return null;
    }
    /// <summary>
    /// Sets the turn to the opposite of PT, so passing the current playerTurn switches sides and
    /// passing its negation keeps them. The player's side resets the timer and calls EnableButtons.
    /// The AI's side sets Think, computes candidate positions and disables all three action
    /// buttons.
    /// </summary>
    public void DetermineTurn(bool PT)
    {
        playerTurn = !PT;
        if (playerTurn)
        {
            RevampedPlayer.currentPlayer = PlayerType.Player;
            AIPlayer.Instance.currentAction = AIAction.None;
            Timer.Instance().ResetTimer();
            EnableButtons();
            RevampedGameManager.Instance().avatarImage.sprite = SceneController.Instance.displayAvatar(int.Parse(PlayerManager.Instance.playerData.ProfilePicID));
        }
        else
        {
            RevampedPlayer.currentPlayer = PlayerType.Enemy;
            AIPlayer.Instance.currentAction = AIAction.Think;
            GeneratePossibleSelections();
            RevampedSetClickable.Disable("SpinButton");
            RevampedSetClickable.Disable("VowelButton");
            RevampedSetClickable.Disable("SolveButton");
            RevampedGameManager.Instance().avatarImage.sprite = AIPlayer.Instance.aiAvatar;
        }
        
        RevampedGameManager.Instance().playerNameText.text = playerTurn ? PlayerManager.Instance.playerData.Name : AIPlayer.Instance.aiName;
        RevampedGameManager.Instance().goldTxt.text = playerTurn ? RevampedGameManager.Instance().inGameCurrency.ToString("n0") : AIPlayer.Instance.aiData.Gold.ToString("n0") ;

        // On the player's turn, the shield text shows the active-status text when the ultimate
        // shield is on and the saved shield count otherwise. The AI always shows the normal shield
        // and its shieldAmount.
        if (playerTurn)
        {
            if ((bool)PlayerManager.Instance.playerData.UltimateShieldActivated)
            {
                RevampedGameManager.Instance().shieldImg.sprite = SceneController.Instance.ultiShield;
                RevampedGameManager.Instance().shieldTxt.text = "Aktif";
            }
            else
            {
                RevampedGameManager.Instance().shieldImg.sprite = SceneController.Instance.normalShield;
                RevampedGameManager.Instance().shieldTxt.text = Inventory.Instance.SavedShield.ToString("n0");
            }
        }
        else
        {
            RevampedGameManager.Instance().shieldImg.sprite = SceneController.Instance.normalShield;
            RevampedGameManager.Instance().shieldTxt.text = AIPlayer.Instance.shieldAmount.ToString("n0");
        }
    }

    /// <summary>
    /// With playerTurn at its starting value of true, rand 1 switches to the AI and rand 0 keeps
    /// the player. The 0 branch then enables buttons again and clears the AI action.
    /// </summary>
    public void DetermineTurnAtStart()
    {
        int rand = UnityEngine.Random.Range(0,2);
        if (rand == 1)
        {
            DetermineTurn(playerTurn);
        }
        else
        {
            DetermineTurn(!playerTurn);
            EnableButtons();
            AIPlayer.Instance.currentAction = AIAction.None;
        }

        RevampedGameManager.Instance().messageText.text = "Giliran " + RevampedPlayer.allPlayersName[rand] + " dahulu";
    }

    public void InitStart()
    {
        RevampedGameManager.Instance().messageText.text = "Selamat datang ke Roda Fantasi!";
        // Invoke counts scaled time, so the two-second delay does not advance while StopTime holds
        // timeScale at 0.
        this.Invoke("DetermineTurnAtStart", 2f);
    }

    /// <summary>
    /// Any timeScale other than exactly 1 is set to 1.
    /// </summary>
    public void StopTime()
    {
        if (Time.timeScale == 1.0f)
        {
            Time.timeScale = 0.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    /// <summary>
    /// Only enables buttons. Spin needs a consonant still in correctWord. Vowel needs gold of at
    /// least Category.vowelGoldRequired and a hidden vowel. Solve is always enabled. Blanked slots
    /// match no letter, so solved letters do not count.
    /// </summary>
    public void EnableButtons()
    {
        if (CheckIsA(null, "consonants", true) == true)
        {
            RevampedSetClickable.Enable("SpinButton");
        }

        if (RevampedGameManager.Instance().inGameCurrency >= Category.vowelGoldRequired && CheckIsA(null, "vowels", true) == true)
        {
            RevampedSetClickable.Enable("VowelButton");
        }

        RevampedSetClickable.Enable("SolveButton");
    }

    /// <summary>
    /// Reveals every position that holds word, using the same blank-and-retest loop as UpdateWord.
    /// On the AI's turn it adds a flat 5000 gold, however many positions matched.
    /// </summary>
    public void UpdateJackpotWord(string word)
    {
        for (int i = 0; i < correctWord.Count; i++)
        {
            if (word == Instance.correctWord[i])
            {
                Instance.gameWord[i] = word;
                Debug.Log(Instance.gameWord[i] + " was added to index " + i);
                RemoveLetterFromCorrect(i);
                i--;
            }
        }

        if (!playerTurn) { AIPlayer.Instance.aiData.Gold += 5000; }
    }

    /// <summary>
    /// Presses the first still-hidden letter through AlphabetPress and stops. wheelResult becomes
    /// Jackpot only after that call returns, and it is set even when nothing was left to press.
    /// </summary>
    public void SolveLastLetter()
    {
        foreach (string unknown in correctWord)
        {
            if (unknown != string.Empty)
            {
                if (currentMissingLetter == 1) { Debug.Log("Waiting...................."); }

                RevampedShowAlphabets.AlphabetPress(unknown);
                break;
            }
        }
        wheelResult = "Jackpot";
    }

    /// <summary>
    /// With letter null and inCorrectWord true, it scans correctWord, uppercasing each entry. Given
    /// a letter, it tests that one string, which must be a single uppercase letter, so "b" returns
    /// false. Every other case, including an unknown isA, returns false.
    /// </summary>
    public bool CheckIsA(string letter, string isA, bool inCorrectWord = false)
    {
        if (isA != "consonants" && isA != "vowels")
        {
            Debug.LogError("Incorrect spelling for string isA! Please enter only vowels or consonants");
        }

        switch (isA)
        {
            //Check if letter exists in consonants array
            case "consonants":
                //String given is null, check entire correctWord
                if (inCorrectWord == true && letter == null)
                {
                    foreach (string consonant in correctWord)
                    {
                        switch (consonant.ToUpper())
                        {
                            case "B":
                            case "C":
                            case "D":
                            case "F":
                            case "G":
                            case "H":
                            case "J":
                            case "K":
                            case "L":
                            case "M":
                            case "N":
                            case "P":
                            case "Q":
                            case "R":
                            case "S":
                            case "T":
                            case "V":
                            case "W":
                            case "X":
                            case "Y":
                            case "Z":
                                return true;
                        }
                    }
                    return false;
                }
                //String given is not null, check only one element
                else if (letter != null)
                {
                    switch (letter)
                    {
                        case "B":
                        case "C":
                        case "D":
                        case "F":
                        case "G":
                        case "H":
                        case "J":
                        case "K":
                        case "L":
                        case "M":
                        case "N":
                        case "P":
                        case "Q":
                        case "R":
                        case "S":
                        case "T":
                        case "V":
                        case "W":
                        case "X":
                        case "Y":
                        case "Z":
                            return true;
                    }
                }
                return false;
            //Check if letter exists in vowels array
            case "vowels":
                //String given is null, check entire correctWord
                if (inCorrectWord == true && letter == null)
                {
                    foreach (string vowel in correctWord)
                    {
                        switch (vowel.ToUpper())
                        {
                            case "A":
                            case "E":
                            case "I":
                            case "O":
                            case "U":
                                return true;
                        }
                    }
                    return false;
                }
                //String given is not null, check only one element
                else if (letter != null)
                {
                    switch (letter)
                    {
                        case "A":
                        case "E":
                        case "I":
                        case "O":
                        case "U":
                            return true;
                    }
                }
                return false;
            default:
                Debug.Log("Something went wrong! Check for consonants or vowels.");
                break;
        }
        return false;
    }

    /// <summary>
    /// Marks hidden positions that sit beside a revealed letter; the first and last index are
    /// tested before the branches that read both neighbours. Example, with - for empty:
    /// [-,A,-,-,-,K] gives notRevealed 0,2,3,4. Positions 0 and 2 qualify by the A and 4 by the K,
    /// while 3 has no revealed neighbour, so notRevealed ends as 0,2,4 and possibleSelections is 3.
    /// </summary>
    public void GeneratePossibleSelections()
    {
        alreadyChecked.Clear();
        notRevealed.Clear();
        notSelected.Clear();

        possibleSelections = 0;

        for (int i = 0; i < gameWord.Count; i++)
        {
            if (gameWord[i] == string.Empty)
            {
                notRevealed.Add(i);
            }
        }

        Debug.Log("NotRevealed.count: " + notRevealed.Count);
        Debug.Log("NotSelected.count: " + notSelected.Count);

        for (int j = 0; j < notSelected.Count; j++)
        {
            Debug.Log("Notselected: " + notSelected[j]);
        }

        List<int> tempRemove = new List<int>();
        for (int i = 0; i < notRevealed.Count; i++)
        {
            //Example: array element [0]
            if (notRevealed[i] == 0)
            {
                //Check: is there an element in array element [i+1]
                if (gameWord[(notRevealed[i] + 1)] != string.Empty)
                {
                    possibleSelections++;
                    if (!notSelected.Contains(notRevealed[i]))
                    {
                        notSelected.Add(notRevealed[i]);
                    }
                }
                alreadyChecked.Add(notRevealed[i]);
            }
            //Example: array element [gameWord.Count]
            else if (notRevealed[i] == (gameWord.Count) - 1)
            {
                //Check: is there an element in array element [i-1]
                if (gameWord[notRevealed[i] - 1] != string.Empty)
                {
                    possibleSelections++;
                    if (!notSelected.Contains(notRevealed[i]))
                    {
                        notSelected.Add(notRevealed[i]);
                    }
                }
                alreadyChecked.Add(notRevealed[i]);
            }
            //Every other element havent check yet
            //Example: array element [i]
            else if (gameWord[notRevealed[i] - 1] != string.Empty && !alreadyChecked.Contains(notRevealed[i] - 1))
            {
                possibleSelections++;
                if (!notSelected.Contains(notRevealed[i]))
                {
                    notSelected.Add(notRevealed[i]);
                }
                //Check: is there an element in array element [i+1]
                if (gameWord[(notRevealed[i] + 1)] != string.Empty && !alreadyChecked.Contains(notRevealed[i] + 1))
                {
                    alreadyChecked.Add(notRevealed[i]);
                }
                else
                {
                    alreadyChecked.Add(notRevealed[i]);
                }
            }
            //Every other element havent check yet
            else if (gameWord[(notRevealed[i] + 1)] != string.Empty && !alreadyChecked.Contains(notRevealed[i] + 1))
            {
                possibleSelections++;
                if (!notSelected.Contains(notRevealed[i]))
                {
                    notSelected.Add(notRevealed[i]);
                }
                //Check: is there an element in array element [i-1]
                if (gameWord[notRevealed[i] - 1] != string.Empty && !alreadyChecked.Contains(notRevealed[i] - 1))
                {
                    alreadyChecked.Add(notRevealed[i]);
                }
                else
                {
                    alreadyChecked.Add(notRevealed[i]);
                }
            }
            else
            {
                alreadyChecked.Add(notRevealed[i]);
                tempRemove.Add(notRevealed[i]);
            }

        }

        // Removal waits until the loop ends, so notRevealed is not shifted while it is being
        // indexed.
        for (int i = 0; i < tempRemove.Count; i++)
        {
            notRevealed.Remove(tempRemove[i]);
        }

        for (int i = 0; i < notSelected.Count; i++)
        {
            Debug.Log("Not selected: " + notSelected[i]);
        }
        Debug.Log("Possible selections: " + possibleSelections);
    }

    /// <summary>
    /// Linear search that returns true when csl is already among NGram's selectedLetters, by exact
    /// string comparison.
    /// </summary>
    public bool CheckForSelectedLetter(string csl)
    {
        foreach (string letter in NGram.instance.selectedLetters)
        {
            if (csl == letter)
            {
                Debug.LogWarning(NGram.instance.CurrentSelectedLetter + " exists in selectedLetters. Selecting again.");
                return true;
            }
        }
        
        Debug.LogWarning(NGram.instance.CurrentSelectedLetter + " does not exist in selectedLetters. Proceeding.");
        return false;
    }

    public void UpdateSelectedLetter(string letter)
    {
        NGram.instance.selectedLetters.Add(letter);
    }

    /// <summary>
    /// Ends an AI guess, with Processing true meanwhile. A numeric or BonusShield result records
    /// the letter and drops it from WordProbabilityList. LostTurn or Bankrupt drops the current
    /// combination. Jackpot and Bonus record nothing.
    /// </summary>
    public IEnumerator RemoveSelectedLetter()
    {
        Debug.Log("[ Start Remove Phase ]");
        AIPlayer.Instance.Processing = true;

        Debug.Log("Wheel result in RemoveSelected Letter is " + wheelResult);
        if (wheelResult != "Bankrupt" && wheelResult != "LostTurn" && wheelResult != "Jackpot" && wheelResult != "Bonus")
        {
            UpdateSelectedLetter(NGram.instance.CurrentSelectedLetter);
            NGram.instance.WordProbabilityList = RemoveChar(NGram.instance.WordProbabilityList, NGram.instance.CurrentSelectedLetter);
        }
        else
        {
            Debug.Log("Did not enter wheelresult condition");
            if (Instance.wheelResult == "LostTurn" || Instance.wheelResult == "Bankrupt")
            {
                Debug.Log("Lost turn. Removing " + NGram.instance.CurrentSelectedCombination + " from selectedCombinations.");
                NGram.instance.selectedCombinations.Remove(NGram.instance.CurrentSelectedCombination);
            }
        }
        NGram.instance.CurrentSelectedLetter = string.Empty;
        AIPlayer.Instance.Processing = false;
        
        Debug.Log("[ Finish Remove Phase ]");
        Debug.Log("allowNextGuess is " + AIPlayer.Instance.allowNextGuess);
        // allowNextGuess sends the AI back to Think with a fresh timer. Otherwise, Bankrupt or
        // Jackpot leaves the AI idle without switching turns here. Any other result calls
        // DetermineTurn(playerTurn), which hands the turn to the player while playerTurn is false.
        if (AIPlayer.Instance.allowNextGuess)
        {
            AIPlayer.Instance.currentAction = AIAction.Think;
            Timer.Instance().ResetTimer();
        }
        else if (
            Instance.wheelResult == "Bankrupt"
            || Instance.wheelResult == "Jackpot" 
            )
        {
            AIPlayer.Instance.currentAction = AIAction.None;
        }
        else
        {
            DetermineTurn(playerTurn);
            AIPlayer.Instance.currentAction = AIAction.None;
        }
        // Cleared last so every branch above can still read it.
        wheelResult = string.Empty;

        yield return null;
    }

    /// <summary>
    /// Returns input without the element equal to toRemove, one element shorter, so exactly one
    /// match is expected: A,B,C without B gives A,C. With no match, the last write runs past the
    /// end and throws IndexOutOfRangeException.
    /// </summary>
    public string[] RemoveChar(string[] input, string toRemove)
    {
        string[] temp = new string[input.Length - 1];
        int j = 0;

        for (int i = 0; i < input.Length; i++)
        {
            if (input[i].ToString() != toRemove)
            {
                // temp[j] starts null, and null plus a string gives the string, so this copies
                // input[i].
                temp[j] = temp[j] + input[i];
                j++;
            }
        }
        return temp;
    }
}
