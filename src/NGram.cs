/*
 * Chooses the letter to guess for one hidden position of gameWord by looking at the revealed
 * letters beside it. Awake loads three comma-split lists from Resources: pair entries,
 * three-character entries and a flat letter list. NGramIndexSelection draws a position from
 * notSelected and, depending on which neighbours are non-empty, awaits TriGramSelection or
 * BiGramSelection. Each scan first calls FindStartEndIndexFor to set the shared startIndex and
 * endIndex fields, then walks that slice and writes CurrentSelectedLetter. When no position or
 * candidate works, WordProbability draws from the front of the flat list instead.
 * selectedRandomIndex must be set before any of these run, since all of them read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity component holding the three loaded lists and the search state shared by the coroutines
/// below. Awake keeps one instance in the static field, and the selection coroutines must be
/// started on a live component because they call StartCoroutine on it.
/// </summary>
public class NGram : MonoBehaviour
{
    /// <summary>
    /// The chosen guess. BiGramSelection and TriGramSelection assign it as soon as a candidate
    /// matches its neighbours, before the checks that may refuse it, so a refused candidate is
    /// replaced by the next match or by WordProbability. WordProbability assigns a whole list
    /// entry.
    /// </summary>
    public string CurrentSelectedLetter {get; set; }
    /// <summary>
    /// Key last built by ComboHasBeenSelected: the selected position's number followed by the
    /// combination's letters, for example "3TH" for position 3 and combination "TH". It is added to
    /// selectedCombinations the first time it appears.
    /// </summary>
    public string CurrentSelectedCombination { get; set; }
    /// <summary>
    /// Entries of the Ngrams1Txt resource split at commas, filled in Awake. WordProbability draws
    /// only from its front 30 percent once it has more than 13 entries, so the order of the file
    /// decides which entries can be drawn.
    /// </summary>
    public string[] WordProbabilityList { get; set; }
    /// <summary>
    /// Entries from the CombinationBigramsByCommon resource, each read by character [0] and [1].
    /// The bigram slices in FindStartEndIndexFor reach index 1337, so the list must hold at least
    /// 1338 entries before a revealed "Z" after the slot can be scanned without going past the end.
    /// </summary>
    public string[] WordBigramList { get; set; }
    /// <summary>
    /// Entries from TriGramsSorted, each read as characters [0], [1] and [2]. The highest trigram
    /// slice bound is 8652, so neighbours "Z" on both sides need at least 8653 entries in this
    /// array.
    /// </summary>
    public string[] WordTrigramList { get; set; }
    public List<string> selectedLetters;
    /// <summary>
    /// Keys of every combination ComboHasBeenSelected has accepted, so the same letters at the same
    /// position are not tried twice. It starts empty and, in this class, grows only through
    /// ComboHasBeenSelected.
    /// </summary>
    public List<string> selectedCombinations = new List<string>();
    /// <summary>
    /// First entry, inclusive, of the slice of WordBigramList or WordTrigramList to scan. Only
    /// FindStartEndIndexFor writes it, and the selection loops read it right after; startIndex and
    /// endIndex are meaningful only as a pair from the same call.
    /// </summary>
    private int startIndex;
    /// <summary>
    /// Last entry of the slice, inclusive, since the loops run while the index is &lt;= endIndex. A
    /// value one below startIndex gives an empty slice. Reaching endIndex on a refused match is
    /// what starts the WordProbability fallback inside the scans.
    /// </summary>
    private int endIndex;
    /// <summary>
    /// Position in gameWord being filled. NGramIndexSelection sets it; FindStartEndIndexFor, both
    /// scans and ComboHasBeenSelected read it and its neighbours at -1 and +1, so it must not
    /// change while a scan is running.
    /// </summary>
    private int selectedRandomIndex;

    /// <summary>
    /// Static handle to the NGram that Awake keeps. A second component finds it already set to
    /// another object and destroys its own GameObject.
    /// </summary>
    public static NGram instance;

    /// <summary>
    /// Runs once when the component loads, before any selection coroutine can start here. It
    /// registers the static handle, then fills all three lists so WordBigramList, WordTrigramList
    /// and WordProbabilityList are ready when selection begins.
    /// </summary>
    void Awake()
    {
        // The first NGram to wake claims the static slot; any later one sees it taken and falls
        // into the check below.
        if(instance == null)
        {
            instance = this;
        }
        if(instance != this)
        {
            Destroy(this.gameObject);
        }
        // Lists load in the order bigram, trigram, probability. If one resource is missing,
        // Resources.Load returns null, reading .text throws, and the lists after it in this order
        // are left unset.
        BuildBigramList();
        BuildTrigramList();
        BuildProbabilityList();
    }

    /// <summary>
    /// Replaces WordProbabilityList with the comma-split text of the Ngrams1Txt asset. Calling it
    /// again reloads the list and drops the earlier array.
    /// </summary>
    public void BuildProbabilityList()
    {
        // Resources.Load looks the asset up by name under a Resources folder; the as-cast gives
        // null when the asset is missing or isn't a TextAsset.
        TextAsset tx_probabilities = Resources.Load("Ngrams1Txt") as TextAsset;
        string g = tx_probabilities.text;
        // Split does not trim and keeps empty pieces: text "E, T," gives "E", " T" and an empty
        // string. Whatever lies between commas becomes an entry exactly.
        WordProbabilityList = g.Split(',');
        Debug.Log("Build Probability List: " + WordProbabilityList.Length);
    }

    /// <summary>
    /// Same load pattern for the pair file. The bigram slice numbers in FindStartEndIndexFor index
    /// this array by position, so they only line up while the file's order and entry count match
    /// them.
    /// </summary>
    public void BuildBigramList()
    {
        TextAsset tx_bigrams = Resources.Load("CombinationBigramsByCommon") as TextAsset;
        string g = tx_bigrams.text;
        // One entry per comma-separated piece. The scans read characters [0] and [1] of each entry
        // in a slice, so a piece shorter than two characters throws when it is reached.
        WordBigramList = g.Split(',');
        Debug.Log("Build BiGram List: " + WordBigramList.Length);
    }

    /// <summary>
    /// Loads the three-character list. The nested trigram table addresses this array by position,
    /// so adding or removing one entry in the file shifts every later slice by one.
    /// </summary>
    public void BuildTrigramList()
    {
        TextAsset tx_trigrams = Resources.Load("TriGramsSorted") as TextAsset;
        string g = tx_trigrams.text;
        // Each piece becomes one entry; TriGramSelection reads [0], then [2] and [1] only after
        // [0] has matched, so a short entry throws only once its first character matches.
        WordTrigramList = g.Split(',');
        Debug.Log("Build TriGram List: " + WordTrigramList.Length);
    }

    /// <summary>
    /// Coroutine that picks a hidden position and fills CurrentSelectedLetter; it must run through
    /// StartCoroutine for its waits to work. It makes one random draw from notSelected, then loops
    /// one frame per pass: a position with a usable neighbour runs one scan and ends the coroutine,
    /// and a position without one is dropped and another is drawn. Both neighbours non-empty gives
    /// the trigram scan, one side gives the bigram scan for that side, and position 0 and the last
    /// position check their single neighbour only.
    /// </summary>
    public IEnumerator NGramIndexSelection()
    {
        // The positions still to try come from InGameController; this coroutine removes entries
        // from this list as positions are used or dropped.
        List<int> notSelected = InGameController.Instance.notSelected;
        // Random.Range with int arguments excludes the maximum, so this draws any index from 0 to
        // Count - 1 with equal chance, then reads the stored position there. Example: notSelected
        // {1, 4, 6} and a draw of 2 gives position 6.
        selectedRandomIndex = notSelected[UnityEngine.Random.Range(0, notSelected.Count)];
        
        Debug.Log("Selected random index: " + selectedRandomIndex);

        // The loop has no exit test of its own; only the break statements end it, and each one
        // follows a finished scan or the WordProbability fallback.
        while(true)
        {
            // Waiting at the top of every pass means the first scan starts at least one frame
            // after the coroutine begins, and each dropped position costs one more frame.
            yield return null;
            // Reached when every position was dropped below or the list was emptied during the
            // wait. In that case the guess comes from the overall frequency list and the opponent
            // is set to Pick.
            if(notSelected.Count == 0)
            {
                // WordProbability is awaited, so CurrentSelectedLetter already holds its pick when
                // currentAction is changed on the next line.
                yield return StartCoroutine(WordProbability());
                AIPlayer.Instance.currentAction = AIAction.Pick;
                break;
            }
            else
            {
                //First index
                if(selectedRandomIndex == 0)
                {
                    Debug.Log("selectedRandomIndex == 0");
                    // Position 0 has nothing before it, so only the entry after it is tested. The
                    // test is against string.Empty only: any other string, a space included,
                    // counts as revealed and starts the scan.
                    if(InGameController.Instance.gameWord[selectedRandomIndex + 1] != string.Empty)
                    {
                        Debug.LogWarning("Index 1 is not an empty string. Proceeding.");
                        // true selects the after-side mode: FindStartEndIndexFor reads
                        // gameWord[1], and the scan matches it against character 1 of each pair.
                        // The coroutine waits here until the scan and any fallback inside it have
                        // finished.
                        yield return StartCoroutine(BiGramSelection(true));
                        // The position is removed only after the scan, so FindStartEndIndexFor and
                        // the scan still read it as current. Removing it stops later passes from
                        // drawing it again, whichever letter was chosen.
                        notSelected.Remove(selectedRandomIndex);
                        Debug.LogWarning("The selected letter by BiGram is--------------------> " + CurrentSelectedLetter);
                        // Ends the coroutine; a caller that yields on it resumes from here.
                        break;

                    }
                    else
                    {
                        Debug.LogWarning("Index 1 is an empty string. Removing selectedRandomIndex from notSelected. Selecting again.");
                        // This position has no usable neighbour, so it is dropped and another is
                        // drawn. If the list is now empty, the next pass takes the frequency list.
                        notSelected.Remove(selectedRandomIndex);
                        // Guards the redraw: Random.Range(0, 0) returns 0 and indexing an empty
                        // list throws, so an emptied list is left to the Count check at the start
                        // of the next pass.
                        if(notSelected.Count != 0)
                        {
                            selectedRandomIndex = notSelected[UnityEngine.Random.Range(0, notSelected.Count)];
                        }
                    }
                }
                //Last index
                else if(selectedRandomIndex == InGameController.Instance.gameWord.Count - 1)
                {
                    // Last position is gameWord.Count - 1, and only the entry before it is tested.
                    // A one-letter word never reaches this branch, because position 0 is caught by
                    // the branch above first.
                    Debug.Log("selectedRandomIndex is the last character." );
                    if(InGameController.Instance.gameWord[selectedRandomIndex - 1] != string.Empty)
                    {
                        Debug.LogWarning("Last index is not an empty string. Proceeding.");
                        // false selects the before-side mode: the scan reads gameWord[position -
                        // 1], matches it against character 0 of each pair and guesses character 1.
                        yield return StartCoroutine(BiGramSelection(false));
                        notSelected.Remove(selectedRandomIndex);
                        Debug.LogWarning("The selected letter by BiGram is--------------------> " + CurrentSelectedLetter);
                        break;
                    }
                    else
                    {
                        Debug.LogWarning("Last index is an empty string. Removing selectedRandomIndex from notSelected. Selecting again.");
                        // Same drop-and-redraw as at position 0: the position leaves notSelected
                        // without a guess, so later passes of this loop cannot draw it again.
                        notSelected.Remove(selectedRandomIndex);
                        if(notSelected.Count != 0)
                        {
                            selectedRandomIndex = notSelected[UnityEngine.Random.Range(0, notSelected.Count)];
                        }
                    }
                }
                else
                {
                    // Inner positions have two neighbours, tried from most to least context: both
                    // sides, then only before, then only after. Example: gameWord {"C", "", "T"}
                    // at position 1 goes to the trigram scan; {"C", "", ""} at position 1 goes to
                    // the before-side bigram scan.
                    if(InGameController.Instance.gameWord[selectedRandomIndex - 1] != string.Empty && InGameController.Instance.gameWord[selectedRandomIndex + 1] != string.Empty)
                    {
                        Debug.Log("The two indexes beside the selected index is not empty or space.");
                        // The trigram scan needs one entry that matches on both sides at once. If
                        // none does, there is no retry with a single side here; the coroutine
                        // still removes the position and ends.
                        yield return StartCoroutine(TriGramSelection()); 
                        notSelected.Remove(selectedRandomIndex);
                        Debug.LogWarning("The selected letter by TriGram is--------------------> " + CurrentSelectedLetter);
                        break;
                       
                    }
                    else if(InGameController.Instance.gameWord[selectedRandomIndex - 1] != string.Empty)
                    {
                        Debug.Log("The index before selected index is not empty. Going to BigramSelection.");
                        // Only the letter before is known, so the before-side bigram mode runs,
                        // matching it against character 0 of each pair.
                        yield return StartCoroutine(BiGramSelection(false));
                        notSelected.Remove(selectedRandomIndex);
                        Debug.LogWarning("The selected letter by BiGram is--------------------> " + CurrentSelectedLetter);
                        break;
                    }
                    else if(InGameController.Instance.gameWord[selectedRandomIndex + 1] != string.Empty)
                    {
                        Debug.Log("The index after selected index is not empty. Going to BigramSelection.");
                        // Only the letter after is known, so the after-side mode runs, as it does
                        // at position 0.
                        yield return StartCoroutine(BiGramSelection(true));
                        notSelected.Remove(selectedRandomIndex);
                        Debug.LogWarning("The selected letter by BiGram is--------------------> " + CurrentSelectedLetter);
                        break;
                    }
                    else
                    {
                        // Both neighbours are empty, so nothing can be matched against and the
                        // position is set aside without a guess.
                        Debug.Log("No conditions satisfied. Removing " + selectedRandomIndex + " from notSelected. Selecting again.");
                        // Dropping the position and redrawing means each loop pass either runs one
                        // search and ends, or shrinks notSelected by one. The loop therefore stops
                        // after at most Count + 1 passes.
                        notSelected.Remove(selectedRandomIndex);
                        // Same guard as the other redraws: the draw is skipped on an empty list so
                        // the next pass can take the WordProbability path.
                        if(notSelected.Count != 0)
                        {
                            selectedRandomIndex = notSelected[UnityEngine.Random.Range(0, notSelected.Count)];
                        }
                        // When notSelected has just become empty, selectedRandomIndex keeps the
                        // dropped value, so this line then logs the position that was just
                        // removed.
                        Debug.Log("Selected random index: " + selectedRandomIndex);
                        for(int i = 0; i < notSelected.Count; i++)
                        {
                            Debug.Log(notSelected[i]);
                        }
                        Debug.Log("Not selected count: " + notSelected.Count);
                    }
                }    
            }
        }
    }
    
    /// <summary>
    /// Tests and records in one call. It returns true when this combination was already stored for
    /// the current position; otherwise it stores it and returns false. The first call for a key
    /// returns false and every later call returns true. The key is built from the
    /// selectedRandomIndex field, so the caller must have set it first.
    /// </summary>
    public bool ComboHasBeenSelected(int revealedIndex, string combination)
    {
        // int plus string concatenates: position 5 with "ER" gives "5ER". The same letters at
        // another position make a different key, so "ER" can still be tried at position 6.
        CurrentSelectedCombination = selectedRandomIndex + combination;
        // List.Contains compares with string equality, so keys match case-sensitively, and its
        // cost grows with the number of stored keys.
        if(selectedCombinations.Contains(CurrentSelectedCombination))
        {
            Debug.Log("Combination " + combination + " has already been selected. Selecting again.");
            return true; 
        }
        else
        {
            Debug.Log("Combination " + combination + " has not been selected. Proceeding.");
            // Once stored here, the key counts as used from this call on, whatever the caller
            // decides about the candidate afterwards.
            selectedCombinations.Add(CurrentSelectedCombination);
            return false;
        }
    }

    /// <summary>
    /// Scans the bigram block for the revealed neighbour between startIndex and endIndex, with
    /// endIndex inclusive. Each entry is two characters. When back is true, the letter after the
    /// slot must equal character 1 and the guess is character 0. When back is false, the letter
    /// before must equal character 0 and the guess is character 1. The first entry that passes all
    /// checks ends the scan. Because blocks are scanned from the start, earlier entries in the file
    /// are tried first.
    /// </summary>
    IEnumerator BiGramSelection(bool back)
    {
        Debug.LogWarning("A BiGram selection has started.");
        // The same back flag decides both which neighbour picks the slice here and which character
        // the loop below compares, so the slice and the comparison stay on the same side.
        FindStartEndIndexFor("BiGram", back);
        
        // The bounds are read once when the loop starts. Example: a revealed "B" after the slot
        // sets 78 and 103, so entries 78 through 103, 26 in all, are examined in order.
        for(int i = startIndex; i <= endIndex; i++)
        {
            // back does not change inside the loop, so every entry of the slice takes the same
            // branch.
            if(back == true)
            {
                Debug.Log("Back is revealed _" + WordBigramList[i][1] + ". Entered special case." );
                Debug.Log("selectedRandomIndex "  + selectedRandomIndex);
                // Compares the revealed string after the slot with the pair's second character as
                // a string. This is exact equality, so "a" does not match 'A'.
                if(InGameController.Instance.gameWord[selectedRandomIndex + 1] == WordBigramList[i][1].ToString())
                {
                    Debug.LogWarning("Combination of letters with " + WordBigramList[i][1] + " at the back: SELECT THIS LETTER >> " + WordBigramList[i][0]);
                    // The candidate is stored before it is checked, so CheckForSelectedLetter and
                    // the vowel test see it. A refusal leaves it in place until the next match or
                    // the fallback replaces it.
                    CurrentSelectedLetter = WordBigramList[i][0].ToString();
                    // Pair in list order, guess first: entry "TH" with "H" after the slot gives
                    // combo "TH" and guess "T".
                    string combo = WordBigramList[i][0].ToString() + WordBigramList[i][1];
                    // || stops at the first true, so ComboHasBeenSelected runs, and stores the
                    // key, only when the letter itself has not been chosen yet.
                    if(InGameController.Instance.CheckForSelectedLetter(CurrentSelectedLetter) == true || ComboHasBeenSelected(selectedRandomIndex + 1, combo))
                    {
                        // The fallback runs only when the refused match is the slice's last entry.
                        // Example: slice 26 to 51 where entry 51 matches but its letter was
                        // already chosen: the coroutine waits for WordProbability, then sets the
                        // AIPlayer state to Think. A refusal on an earlier entry just moves on to
                        // the next entry.
                        if(i == endIndex)
                        {
                            Debug.Log("All combinations has been selected. Selecting word by WordProbability.");
                            yield return StartCoroutine(WordProbability());
                            // The state is set after WordProbability has finished, so
                            // CurrentSelectedLetter already holds its pick when the new state is
                            // seen.
                            AIPlayer.Instance.CurrentState = AIState.Think;
                        }
                    }
                    else
                    {
                        // A new candidate that CheckIsA puts in the "vowels" group is refused when
                        // aiData.Gold is below Category.vowelGoldRequired, and the loop moves on;
                        // its key stays stored. A consonant, or a vowel the AIPlayer can pay for,
                        // is accepted.
                        if(InGameController.Instance.CheckIsA(WordBigramList[i][0].ToString(), "vowels", false) && AIPlayer.Instance.aiData.Gold < Category.vowelGoldRequired)
                        {
                            Debug.Log("Selected letter by BiGram is a vowel, but AI does not have enough money. Selecting again.");
                        }
                        else
                        {
                            Debug.Log(CurrentSelectedLetter + " has been selected. Break.");
                            // Accepting ends the scan at the first entry that passes, so lower
                            // indices in the slice win.
                            break;
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Front is revealed " + WordBigramList[i][0] + "_ Did not enter special case.");
                Debug.Log("selectedRandomIndex "  + selectedRandomIndex);
                // Before-side mode: the string before the slot is compared with the pair's first
                // character. Example: before-neighbour "Q" and entry "QU" match, and the guess is
                // "U".
                if(InGameController.Instance.gameWord[selectedRandomIndex - 1] == WordBigramList[i][0].ToString())
                {
                    Debug.LogWarning("Combination of letters with " + WordBigramList[i][0] + " at the front: SELECT THIS LETTER >> " + WordBigramList[i][1]);
                    CurrentSelectedLetter = WordBigramList[i][1].ToString();
                    // char plus string concatenates, giving the same order as the after-side case,
                    // first character then second.
                    string combo = WordBigramList[i][0] + WordBigramList[i][1].ToString();
                    // Same order of checks as the after-side branch: a letter already chosen
                    // first, then the position-keyed combination.
                    if(InGameController.Instance.CheckForSelectedLetter(CurrentSelectedLetter)== true || ComboHasBeenSelected(selectedRandomIndex + 1, combo))
                    {
                        // Same last-entry rule for the fallback as in the after-side branch.
                        if(i == endIndex)
                        {
                            Debug.Log("All combinations has been selected. Selecting word by WordProbability.");
                            yield return StartCoroutine(WordProbability());
                            AIPlayer.Instance.CurrentState = AIState.Think;
                        }
                    }
                    else
                    {
                        // The vowel test here uses character 1, which is the guess in before-side
                        // mode.
                        if(InGameController.Instance.CheckIsA(WordBigramList[i][1].ToString(), "vowels", false) && AIPlayer.Instance.aiData.Gold < Category.vowelGoldRequired)
                        {
                            Debug.Log("Selected letter by BiGram is a vowel, but AI does not have enough money. Selecting again.");
                        }
                        else
                        {
                            Debug.Log(CurrentSelectedLetter + " has been selected. Break.");
                            break;
                        }
                    }
                }
            }

        }
        // One more frame passes before the coroutine ends, whether the loop broke or ran to the
        // end.
        yield return null;
        Debug.LogWarning("A BiGram selection has ended.");  
    }

    /// <summary>
    /// Fills a slot between two revealed letters. The slice is chosen by both neighbours together,
    /// each entry's characters [0] and [2] must equal them, and the middle character is the guess.
    /// Refusals follow the bigram rules: a letter or combination already chosen moves on, a vowel
    /// without enough gold moves on, and a refused match at endIndex runs WordProbability.
    /// </summary>
    IEnumerator TriGramSelection()
    {
        Debug.LogWarning("A TriGram selection has started.");
        FindStartEndIndexFor("TriGram", true);
        Debug.Log("Trigram startindex: " + startIndex + " endIndex: " + endIndex);
        // Example: before "T" and after "E" set 6862 to 6885, so 24 entries are examined in order.
        for(int j = startIndex; j <= endIndex; j ++)
        {
            // Checked in two steps: the before-neighbour against character 0, then the
            // after-neighbour against character 2. Most entries fail at the first step without the
            // second being read.
            if(InGameController.Instance.gameWord[selectedRandomIndex - 1] == WordTrigramList[j][0].ToString())
            {
                if(InGameController.Instance.gameWord[selectedRandomIndex + 1] == WordTrigramList[j][2].ToString())
                {
                    Debug.LogWarning("Combination of letters with " + WordTrigramList[j][0] + " and " + WordTrigramList[j][2] + " at the both sides: SELECT THIS LETTER >> " + WordTrigramList[j][1]);
                    // Assigned before the checks, as in the bigram scan, so a refused candidate
                    // stays until a later match or the fallback replaces it.
                    CurrentSelectedLetter = WordTrigramList[j][1].ToString();
                    // Three-letter key in reading order: entry "THE" with "T" and "E" around the
                    // slot gives combo "THE" and guess "H".
                    string combo = WordTrigramList[j][0] + CurrentSelectedLetter + WordTrigramList[j][2];
                    // ComboHasBeenSelected builds its key from the selectedRandomIndex field: with
                    // position 4 the stored value is "4THE".
                    if(InGameController.Instance.CheckForSelectedLetter(CurrentSelectedLetter) == true || ComboHasBeenSelected(selectedRandomIndex, combo))
                    {
                        // The fallback runs only for a refused match at the last index, as in the
                        // bigram scan.
                        if(j == endIndex)
                        {
                            Debug.Log("All combinations has been selected. Selecting word by WordProbability.");
                            yield return StartCoroutine(WordProbability());
                            AIPlayer.Instance.CurrentState = AIState.Think;
                        }
                    }
                    else
                    {
                        // The vowel test is made on the guess itself, with the same gold limit as
                        // the bigram scan.
                        if(InGameController.Instance.CheckIsA(CurrentSelectedLetter, "vowels", false) && AIPlayer.Instance.aiData.Gold < Category.vowelGoldRequired)
                        {
                            Debug.Log("Selected letter by TriiGram is a vowel, but AI does not have enough money. Selecting again.");
                        }
                        else
                        {
                            Debug.Log(CurrentSelectedLetter + " has been selected. Break.");
                            break;
                        }
                    }
                    
                }
            }
        }
        Debug.LogWarning("A TriGram selection has ended.");
        // Ends after one more frame; the caller that yielded on it resumes then.
        yield return null;
    }

    /// <summary>
    /// Picks a letter without looking at the word: a random entry from the front of
    /// WordProbabilityList. It runs when no position can be searched and when a scan's last match
    /// is refused. It only assigns CurrentSelectedLetter and does not compare it with letters
    /// chosen before.
    /// </summary>
    public IEnumerator WordProbability()
    {
        Debug.LogWarning("[Starting WordProbability]");
        // Only an int index is needed, because the entry is read by position in the array.
        int random;
        // Lists over 13 entries are drawn only from their first 30 percent; the int cast
        // truncates. Example: 40 entries give 40 × 0.3 = 12, so indices 0 to 11. With 14 entries
        // 4.2 becomes 4, so indices 0 to 3. With 13 or fewer entries, any index can be drawn.
        if(WordProbabilityList.Length > 13)
            random = UnityEngine.Random.Range(0, (int)(WordProbabilityList.Length * 0.3f));
        else
            random = UnityEngine.Random.Range(0, WordProbabilityList.Length);
        
        // The whole entry is assigned, so its length is whatever the file holds at that index.
        CurrentSelectedLetter = WordProbabilityList[random];
        Debug.LogWarning("The selected letter by Word Probability is ------------------------------> " + CurrentSelectedLetter);
        Debug.LogWarning("[Ending WordProbability]");
        // Yields one frame, so a caller waiting on this coroutine resumes on the next frame.
        yield return null;
    }

    /// <summary>
    /// Sets the fields startIndex and endIndex that BiGramSelection and TriGramSelection read right
    /// after this call, so the call must come before their loops. Only uppercase "A" to "Z" match a
    /// case. Any other neighbour value matches nothing and leaves both fields as the previous call
    /// set them. Before the first call they are both 0, which scans entry 0 alone. An unmatched
    /// type string also leaves them unchanged.
    /// </summary>
    public void FindStartEndIndexFor(string type, bool back)
    {
        // Type strings are compared exactly: "bigram" or "Bigram" matches neither branch and
        // leaves the fields unchanged.
        if(type == "BiGram")
        {
            // back true reads the neighbour after the slot, false the neighbour before it.
            if(back == true)
            {
                // A switch on a string matches by value. Each after-side slice sits right after
                // the before-side slice for the same letter: before "A" is 0 to 25, after "A" 26
                // to 51, then before "B" starts at 52.
                switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                {
                    // 26 to 51 holds 26 entries, the size of most slices here.
                    case "A":
                        startIndex = 26;
                        endIndex = 51;
                        break;
                    case "B":
                        startIndex = 78;
                        endIndex = 103;
                        break;
                    case "C":
                        startIndex = 130;
                        endIndex = 155;
                        break;
                    case "D":
                        startIndex = 182;
                        endIndex = 207;
                        break;
                    case "E":
                        startIndex = 234;
                        endIndex = 259;
                        break;
                    case "F":
                        startIndex = 286;
                        endIndex = 311;
                        break;
                    // 338 to 362 holds 25 entries; the before-side "H" slice starts right after,
                    // at 363.
                    case "G":
                        startIndex = 338;
                        endIndex = 362;
                        break;
                    case "H":
                        startIndex = 389;
                        endIndex = 414;
                        break;
                    case "I":
                        startIndex = 441;
                        endIndex = 466;
                        break;
                    case "J":
                        startIndex = 492;
                        endIndex = 517;
                        break;
                    // 544 to 568 holds 25 entries; the before-side "L" slice starts at 569.
                    case "K":
                        startIndex = 544;
                        endIndex = 568;
                        break;
                    case "L":
                        startIndex = 595;
                        endIndex = 620;
                        break;
                    case "M":
                        startIndex = 647;
                        endIndex = 672;
                        break;
                    case "N":
                        startIndex = 699;
                        endIndex = 724;
                        break;
                    case "O":
                        startIndex = 751;
                        endIndex = 776;
                        break;
                    case "P":
                        startIndex = 803;
                        endIndex = 828;
                        break;
                    // 851 to 874 holds 24 entries, right after the before-side "Q" slice that ends
                    // at 850.
                    case "Q":
                        startIndex = 851;
                        endIndex = 874;
                        break;
                    case "R":
                        startIndex = 901;
                        endIndex = 926;
                        break;
                    case "S":
                        startIndex = 953;
                        endIndex = 978;
                        break;
                    case "T":
                        startIndex = 1005;
                        endIndex = 1030;
                        break;
                    case "U":
                        startIndex = 1057;
                        endIndex = 1082;
                        break;
                    case "V":
                        startIndex = 1109;
                        endIndex = 1134;
                        break;
                    // 1159 to 1184 holds 26 entries and follows the before-side "W" slice that
                    // ends at 1158.
                    case "W":
                        startIndex = 1159;
                        endIndex = 1184;
                        break;
                    case "X":
                        startIndex = 1211;
                        endIndex = 1236;
                        break;
                    // 1263 to 1287 holds 25 entries; the before-side "Z" slice starts at 1288.
                    case "Y":
                        startIndex = 1263;
                        endIndex = 1287;
                        break;
                    // Highest bigram slice, 1314 to 1337, 24 entries; no bigram bound here is
                    // larger.
                    case "Z":
                        startIndex = 1314;
                        endIndex = 1337;
                        break;
                }
            // Logged after the switch, so a neighbour that matched no case shows the range left
            // from an earlier call.
            Debug.Log("Index for " + InGameController.Instance.gameWord[selectedRandomIndex+1] +" is start: " + startIndex + " end: "  + endIndex);
            }
            else
            {
                // Front case: the letter before the hidden slot is revealed, so this picks the
                // block whose first letter is that revealed letter. For example, a revealed "A"
                // gives 0 to 25. The loop uses endIndex as an inclusive bound, so it scans entries
                // 0 to 25.
                switch(InGameController.Instance.gameWord[selectedRandomIndex-1])
                {
                    case "A":
                        startIndex = 0;
                        endIndex = 25;
                        break;
                    case "B":
                        startIndex = 52;
                        endIndex = 77;
                        break;
                    case "C":
                        startIndex = 104;
                        endIndex = 129;
                        break;
                    case "D":
                        startIndex = 156;
                        endIndex = 181;
                        break;
                    case "E":
                        startIndex = 208;
                        endIndex = 233;
                        break;
                    case "F":
                        startIndex = 260;
                        endIndex = 285;
                        break;
                    case "G":
                        startIndex = 312;
                        endIndex = 337;
                        break;
                    case "H":
                        startIndex = 363;
                        endIndex = 388;
                        break;
                    case "I":
                        startIndex = 415;
                        endIndex = 440;
                        break;
                    // 467 to 491 holds 25 entries, one fewer than most; the after-side "J" slice
                    // starts at 492.
                    case "J":
                        startIndex = 467;
                        endIndex = 491;
                        break;
                    case "K":
                        startIndex = 518;
                        endIndex = 543;
                        break;
                    case "L":
                        startIndex = 569;
                        endIndex = 594;
                        break;
                    case "M":
                        startIndex = 621;
                        endIndex = 646;
                        break;
                    case "N":
                        startIndex = 673;
                        endIndex = 698;
                        break;
                    case "O":
                        startIndex = 725;
                        endIndex = 750;
                        break;
                    case "P":
                        startIndex = 777;
                        endIndex = 802;
                        break;
                    // 829 to 850 holds only 22 entries, the smallest bigram slice; the after-side
                    // "Q" slice follows at 851.
                    case "Q":
                        startIndex = 829;
                        endIndex = 850;
                        break;
                    case "R":
                        startIndex = 875;
                        endIndex = 900;
                        break;
                    case "S":
                        startIndex = 927;
                        endIndex = 952;
                        break;
                    case "T":
                        startIndex = 979;
                        endIndex = 1004;
                        break;
                    case "U":
                        startIndex = 1031;
                        endIndex = 1056;
                        break;
                    case "V":
                        startIndex = 1083;
                        endIndex = 1108;
                        break;
                    // 1135 to 1158 holds 24 entries.
                    case "W":
                        startIndex = 1135;
                        endIndex = 1158;
                        break;
                    case "X":
                        startIndex = 1185;
                        endIndex = 1210;
                        break;
                    case "Y":
                        startIndex = 1237;
                        endIndex = 1262;
                        break;
                    // 1288 to 1313 holds 26 entries; the after-side "Z" slice follows at 1314.
                    case "Z":
                        startIndex = 1288;
                        endIndex = 1313;
                        break;
                }
            // Same log as the after-side branch, using the neighbour before the slot.
            Debug.Log("Index for " + InGameController.Instance.gameWord[selectedRandomIndex-1] + " is start: " + startIndex + " end: "  + endIndex);
            }
        }

        else if(type == "TriGram")
        {
            // Two-level lookup: the outer switch takes the letter before the slot, the inner one
            // the letter after. Only when both are uppercase "A" to "Z" is a range set; if the
            // outer case matches and the inner does not, nothing is set and the previous range
            // stays. The slices run in order, outer letter then inner letter: "A" then "A" starts
            // at 0, "A" then "Z" ends at 535, and "B" then "A" starts at 536.
            switch(InGameController.Instance.gameWord[selectedRandomIndex-1])
            {
                case "A":
                    // Inner switch for a before-neighbour "A". Its 26 slices cover 0 to 535, 536
                    // entries in all.
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        // "A" on both sides gives 0 to 25, 26 entries, the most any single slice
                        // in this table holds.
                        case "A":
                            startIndex = 0;
                            endIndex = 25;
                            break;
                        case "B":
                            startIndex = 26;
                            endIndex = 45;
                            break;
                        case "C":
                            startIndex = 46;
                            endIndex = 68;
                            break;
                        case "D":
                            startIndex = 69;
                            endIndex = 91;
                            break;
                        case "E":
                            startIndex = 92;
                            endIndex = 116;
                            break;
                        case "F":
                            startIndex = 117;
                            endIndex = 138;
                            break;
                        case "G":
                            startIndex = 139;
                            endIndex = 156;
                            break;
                        case "H":
                            startIndex = 157;
                            endIndex = 176;
                            break;
                        case "I":
                            startIndex = 177;
                            endIndex = 202;
                            break;
                        case "J":
                            startIndex = 203;
                            endIndex = 213;
                            break;
                        case "K":
                            startIndex = 214;
                            endIndex = 232;
                            break;
                        case "L":
                            startIndex = 233;
                            endIndex = 258;
                            break;
                        case "M":
                            startIndex = 259;
                            endIndex = 281;
                            break;
                        case "N":
                            startIndex = 282;
                            endIndex = 306;
                        break;
                        case "O":
                            startIndex = 307;
                            endIndex = 328;
                            break;
                        case "P":
                            startIndex = 329;
                            endIndex = 351;
                            break;
                        case "Q":
                            startIndex = 352;
                            endIndex = 362;
                            break;
                        case "R":
                            startIndex = 363;
                            endIndex = 386;
                            break;
                        case "S":
                            startIndex = 387;
                            endIndex = 412;
                            break;
                        case "T":
                            startIndex = 413;
                            endIndex = 435;
                            break;
                        case "U":
                            startIndex = 436;
                            endIndex = 460;
                            break;
                        case "V":
                            startIndex = 461;
                            endIndex = 475;
                            break;
                        case "W":
                            startIndex = 476;
                            endIndex = 492;
                            break;
                        case "X":
                            startIndex = 493;
                            endIndex = 497;
                            break;
                        case "Y":
                            startIndex = 498;
                            endIndex = 521;
                            break;
                        case "Z":
                            startIndex = 522;
                            endIndex = 535;
                            break;
                    }
                    // Ends the outer case once the inner switch has run. C# does not let a case
                    // fall through into the next one, so every outer case ends with a break.
                    break;
                // Before-neighbour "B": its slices run from 536 ("B" then "A") to 838 ("B" then
                // "Z"), 303 entries in all.
                case "B":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 536;
                            endIndex = 555;
                            break;
                        case "B":
                            startIndex = 556;
                            endIndex = 565;
                            break;
                        case "C":
                            startIndex = 566;
                            endIndex = 579;
                            break;
                        case "D":
                            startIndex = 580;
                            endIndex = 592;
                            break;
                        case "E":
                            startIndex = 593;
                            endIndex = 613;
                            break;
                        case "F":
                            startIndex = 614;
                            endIndex = 620;
                            break;
                        case "G":
                            startIndex = 621;
                            endIndex = 627;
                            break;
                        case "H":
                            startIndex = 628;
                            endIndex = 639;
                            break;
                        case "I":
                            startIndex = 640;
                            endIndex = 660;
                            break;
                        case "J":
                            startIndex = 661;
                            endIndex = 667;
                            break;
                        case "K":
                            startIndex = 668;
                            endIndex = 673;
                            break;
                        case "L":
                            startIndex = 674;
                            endIndex = 687;
                            break;
                        case "M":
                            startIndex = 688;
                            endIndex = 695;
                        break;
                        case "N":
                            startIndex = 696;
                            endIndex = 705;
                            break;
                        case "O":
                            startIndex = 706;
                            endIndex = 728;
                            break;
                        case "P":
                            startIndex = 729;
                            endIndex = 742;
                            break;
                        case "Q":
                            startIndex = 743;
                            endIndex = 747;
                            break;
                        case "R":
                            startIndex = 748;
                            endIndex = 760;
                            break;
                        case "S":
                            startIndex = 761;
                            endIndex = 776;
                            break;
                        case "T":
                            startIndex = 777;
                            endIndex = 786;
                            break;
                        case "U":
                            startIndex = 787;
                            endIndex = 803;
                            break;
                        case "V":
                            startIndex = 804;
                            endIndex = 809;
                            break;
                        case "W":
                            startIndex = 810;
                            endIndex = 816;
                            break;
                        case "X":
                            startIndex = 817;
                            endIndex = 822;
                            break;
                        case "Y":
                            startIndex = 823;
                            endIndex = 831;
                            break;
                        case "Z":
                            startIndex = 832;
                            endIndex = 838;
                            break;
                    }
                    break;
                // Before-neighbour "C": slices from 839 to 1235, 397 entries, starting one past
                // the end of the "B" group.
                case "C":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 839;
                            endIndex = 861;
                            break;
                        case "B":
                            startIndex = 862;
                            endIndex = 875;
                            break;
                        case "C":
                            startIndex = 876;
                            endIndex = 896;
                            break;
                        case "D":
                            startIndex = 897;
                            endIndex = 916;
                            break;
                        case "E":
                            startIndex = 917;
                            endIndex = 938;
                            break;
                        case "F":
                            startIndex = 939;
                            endIndex = 953;
                            break;
                        case "G":
                            startIndex = 954;
                            endIndex = 962;
                            break;
                        case "H":
                            startIndex = 963;
                            endIndex = 975;
                        break;
                        case "I":
                            startIndex = 976;
                            endIndex = 999;
                            break;
                        case "J":
                            startIndex = 1000;
                            endIndex = 1004;
                            break;
                        case "K":
                            startIndex = 1005;
                            endIndex = 1013;
                            break;
                        case "L":
                            startIndex = 1014;
                            endIndex = 1032;
                            break;
                        case "M":
                            startIndex = 1033;
                            endIndex = 1052;
                            break;
                        case "N":
                            startIndex = 1053;
                            endIndex = 1067;
                            break;
                        case "O":
                            startIndex = 1068;
                            endIndex = 1087;
                            break;
                        case "P":
                            startIndex = 1088;
                            endIndex = 1106;
                        break;
                        case "Q":
                            startIndex = 1107;
                            endIndex = 1110;
                            break;
                        case "R":
                            startIndex = 1111;
                            endIndex = 1129;
                            break;
                        case "S":
                            startIndex = 1130;
                            endIndex = 1151;
                            break;
                        case "T":
                            startIndex = 1152;
                            endIndex = 1172;
                            break;
                        case "U":
                            startIndex = 1173;
                            endIndex = 1192;
                            break;
                        case "V":
                            startIndex = 1193;
                            endIndex = 1203;
                            break;
                        case "W":
                            startIndex = 1204;
                            endIndex = 1209;
                            break;
                        case "X":
                            startIndex = 1210;
                            endIndex = 1214;
                            break;
                        case "Y":
                            startIndex = 1215;
                            endIndex = 1228;
                            break;
                        case "Z":
                            startIndex = 1229;
                            endIndex = 1235;
                            break;
                    }
                    break;
                // Before-neighbour "D": slices from 1236 to 1593, 358 entries.
                case "D":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 1236;
                            endIndex = 1258;
                            break;
                        case "B":
                            startIndex = 1259;
                            endIndex = 1270;
                            break;
                        case "C":
                            startIndex = 1271;
                            endIndex = 1288;
                        break;
                        case "D":
                            startIndex = 1289;
                            endIndex = 1300;
                            break;
                        case "E":
                            startIndex = 1301;
                            endIndex = 1324;
                            break;
                        case "F":
                            startIndex = 1325;
                            endIndex = 1333;
                            break;
                        case "G":
                            startIndex = 1334;
                            endIndex = 1342;
                            break;
                        case "H":
                            startIndex = 1343;
                            endIndex = 1355;
                            break;
                        case "I":
                            startIndex = 1356;
                            endIndex = 1379;
                            break;
                        case "J":
                            startIndex = 1380;
                            endIndex = 1384;
                            break;
                        case "K":
                            startIndex = 1385;
                            endIndex = 1393;
                            break;
                        case "L":
                            startIndex = 1394;
                            endIndex = 1411;
                            break;
                        case "M":
                            startIndex = 1412;
                            endIndex = 1425;
                            break;
                        case "N":
                            startIndex = 1426;
                            endIndex = 1435;
                            break;
                        case "O":
                            startIndex = 1436;
                            endIndex = 1457;
                            break;
                        case "P":
                            startIndex = 1458;
                            endIndex = 1473;
                            break;
                        case "Q":
                            startIndex = 1474;
                            endIndex = 1477;
                            break;
                        case "R":
                            startIndex = 1478;
                            endIndex = 1494;
                            break;
                        case "S":
                            startIndex = 1495;
                            endIndex = 1514;
                            break;
                        case "T":
                            startIndex = 1515;
                            endIndex = 1531;
                            break;
                        case "U":
                            startIndex = 1532;
                            endIndex = 1551;
                            break;
                        case "V":
                            startIndex = 1552;
                            endIndex = 1560;
                            break;
                        case "W":
                            startIndex = 1561;
                            endIndex = 1567;
                            break;
                        case "X":
                            startIndex = 1568;
                            endIndex = 1572;
                            break;
                        case "Y":
                            startIndex = 1573;
                            endIndex = 1586;
                            break;
                        case "Z":
                            startIndex = 1587;
                            endIndex = 1593;
                            break;
                    }
                break;
                // Before-neighbour "E": slices from 1594 to 2097, 504 entries, the second-largest
                // group after "A".
                case "E":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 1594;
                            endIndex = 1618;
                            break;
                        case "B":
                            startIndex = 1619;
                            endIndex = 1639;
                            break;
                        case "C":
                            startIndex = 1640;
                            endIndex = 1661;
                            break;
                        case "D":
                            startIndex = 1662;
                            endIndex = 1682;
                            break;
                        case "E":
                            startIndex = 1683;
                            endIndex = 1707;
                            break;
                        case "F":
                            startIndex = 1708;
                            endIndex = 1727;
                            break;
                        case "G":
                            startIndex = 1728;
                            endIndex = 1744;
                            break;
                        case "H":
                            startIndex = 1745;
                            endIndex = 1764;
                            break;
                        case "I":
                            startIndex = 1765;
                            endIndex = 1789;
                            break;
                        case "J":
                            startIndex = 1790;
                            endIndex = 1796;
                            break;
                        case "K":
                            startIndex = 1797;
                            endIndex = 1814;
                            break;
                        case "L":
                            startIndex = 1815;
                            endIndex = 1837;
                            break;
                        case "M":
                            startIndex = 1838;
                            endIndex = 1859;
                            break;
                        case "N":
                            startIndex = 1860;
                            endIndex = 1883;
                            break;
                        case "O":
                            startIndex = 1884;
                            endIndex = 1906;
                            break;
                        case "P":
                            startIndex = 1907;
                            endIndex = 1925;
                            break;
                        case "Q":
                            startIndex = 1926;
                            endIndex = 1934;
                            break;
                        case "R":
                            startIndex = 1935;
                            endIndex = 1958;
                            break;
                        case "S":
                            startIndex = 1959;
                            endIndex = 1981;
                            break;
                        case "T":
                            startIndex = 1982;
                            endIndex = 2003;
                            break;
                        case "U":
                            startIndex = 2004;
                            endIndex = 2026;
                            break;
                        case "V":
                            startIndex = 2027;
                            endIndex = 2040;
                            break;
                        case "W":
                            startIndex = 2041;
                            endIndex = 2054;
                            break;
                        case "X":
                            startIndex = 2055;
                            endIndex = 2061;
                            break;
                        case "Y":
                            startIndex = 2062;
                            endIndex = 2084;
                            break;
                        case "Z":
                            startIndex = 2085;
                            endIndex = 2097;
                            break;
                    }
                    break;
                // Before-neighbour "F": slices from 2098 to 2363, 266 entries. "F" then "Q" is
                // 2283 to 2284, two entries.
                case "F":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 2098;
                            endIndex = 2118;
                            break;
                        case "B":
                            startIndex = 2119;
                            endIndex = 2126;
                            break;
                        case "C":
                            startIndex = 2127;
                            endIndex = 2141;
                            break;
                        case "D":
                            startIndex = 2142;
                            endIndex = 2150;
                            break;
                        case "E":
                            startIndex = 2151;
                            endIndex = 2168;
                            break;
                        case "F":
                            startIndex = 2169;
                            endIndex = 2175;
                            break;
                        case "G":
                            startIndex = 2176;
                            endIndex = 2184;
                            break;
                        case "H":
                            startIndex = 2185;
                            endIndex = 2193;
                            break;
                        case "I":
                            startIndex = 2194;
                            endIndex = 2210;
                            break;
                        case "J":
                            startIndex = 2211;
                            endIndex = 2213;
                            break;
                        case "K":
                            startIndex = 2214;
                            endIndex = 2219;
                            break;
                        case "L":
                            startIndex = 2220;
                            endIndex = 2231;
                            break;
                        case "M":
                            startIndex = 2232;
                            endIndex = 2243;
                            break;
                        case "N":
                            startIndex = 2244;
                            endIndex = 2254;
                            break;
                        case "O":
                            startIndex = 2255;
                            endIndex = 2272;
                            break;
                        case "P":
                            startIndex = 2273;
                            endIndex = 2282;
                            break;
                        case "Q":
                            startIndex = 2283;
                            endIndex = 2284;
                            break;
                        case "R":
                            startIndex = 2285;
                            endIndex = 2301;
                            break;
                        case "S":
                            startIndex = 2302;
                            endIndex = 2317;
                            break;
                        case "T":
                            startIndex = 2318;
                            endIndex = 2327;
                            break;
                        case "U":
                            startIndex = 2328;
                            endIndex = 2337;
                            break;
                        case "V":
                            startIndex = 2338;
                            endIndex = 2342;
                            break;
                        case "W":
                            startIndex = 2343;
                            endIndex = 2347;
                            break;
                        case "X":
                            startIndex = 2348;
                            endIndex = 2351;
                            break;
                        case "Y":
                            startIndex = 2352;
                            endIndex = 2359;
                            break;
                        case "Z":
                            startIndex = 2360;
                            endIndex = 2363;
                            break;
                    }
                    break;
                // Before-neighbour "G": slices from 2364 to 2662, 299 entries.
                case "G":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 2364;
                            endIndex = 2385;
                            break;
                        case "B":
                            startIndex = 2386;
                            endIndex = 2395;
                            break;
                        case "C":
                            startIndex = 2396;
                            endIndex = 2404;
                            break;
                        case "D":
                            startIndex = 2405;
                            endIndex = 2414;
                            break;
                        case "E":
                            startIndex = 2415;
                            endIndex = 2433;
                            break;
                        case "F":
                            startIndex = 2434;
                            endIndex = 2440;
                            break;
                        case "G":
                            startIndex = 2441;
                            endIndex = 2449;
                            break;
                        case "H":
                            startIndex = 2450;
                            endIndex = 2458;
                            break;
                        case "I":
                            startIndex = 2459;
                            endIndex = 2483;
                            break;
                        case "J":
                            startIndex = 2484;
                            endIndex = 2485;
                            break;
                        case "K":
                            startIndex = 2486;
                            endIndex = 2490;
                            break;
                        case "L":
                            startIndex = 2491;
                            endIndex = 2505;
                            break;
                        case "M":
                            startIndex = 2506;
                            endIndex = 2520;
                            break;
                        case "N":
                            startIndex = 2521;
                            endIndex = 2529;
                            break;
                        case "O":
                            startIndex = 2530;
                            endIndex = 2550;
                            break;
                        case "P":
                            startIndex = 2551;
                            endIndex = 2566;
                            break;
                        case "Q":
                            startIndex = 2567;
                            endIndex = 2568;
                            break;
                        case "R":
                            startIndex = 2569;
                            endIndex = 2584;
                            break;
                        case "S":
                            startIndex = 2585;
                            endIndex = 2601;
                            break;
                        case "T":
                            startIndex = 2602;
                            endIndex = 2613;
                            break;
                        case "U":
                            startIndex = 2614;
                            endIndex = 2631;
                            break;
                        case "V":
                            startIndex = 2632;
                            endIndex = 2635;
                            break;
                        case "W":
                            startIndex = 2636;
                            endIndex = 2640;
                            break;
                        // Start equals end, so a single entry, 2641, is examined for "G" then "X".
                        case "X":
                            startIndex = 2641;
                            endIndex = 2641;
                            break;
                        case "Y":
                            startIndex = 2642;
                            endIndex = 2654;
                            break;
                        case "Z":
                            startIndex = 2655;
                            endIndex = 2662;
                            break;
                    }
                    break;
                // Before-neighbour "H": slices from 2663 to 2979, 317 entries.
                case "H":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 2663;
                            endIndex = 2685;
                            break;
                        case "B":
                            startIndex = 2686;
                            endIndex = 2695;
                            break;
                        case "C":
                            startIndex = 2696;
                            endIndex = 2710;
                            break;
                        case "D":
                            startIndex = 2711;
                            endIndex = 2721;
                            break;
                        case "E":
                            startIndex = 2722;
                            endIndex = 2743;
                            break;
                        case "F":
                            startIndex = 2744;
                            endIndex = 2750;
                            break;
                        case "G":
                            startIndex = 2751;
                            endIndex = 2760;
                            break;
                        case "H":
                            startIndex = 2761;
                            endIndex = 2774;
                            break;
                        case "I":
                            startIndex = 2775;
                            endIndex = 2795;
                            break;
                        case "J":
                            startIndex = 2796;
                            endIndex = 2800;
                            break;
                        case "K":
                            startIndex = 2801;
                            endIndex = 2807;
                            break;
                        case "L":
                            startIndex = 2808;
                            endIndex = 2822;
                            break;
                        case "M":
                            startIndex = 2823;
                            endIndex = 2833;
                            break;
                        case "N":
                            startIndex = 2834;
                            endIndex = 2843;
                            break;
                        case "O":
                            startIndex = 2844;
                            endIndex = 2864;
                            break;
                        case "P":
                            startIndex = 2865;
                            endIndex = 2875;
                            break;
                        case "Q":
                            startIndex = 2876;
                            endIndex = 2880;
                            break;
                        case "R":
                            startIndex = 2881;
                            endIndex = 2893;
                            break;
                        case "S":
                            startIndex = 2894;
                            endIndex = 2910;
                            break;
                        case "T":
                            startIndex = 2911;
                            endIndex = 2924;
                            break;
                        case "U":
                            startIndex = 2925;
                            endIndex = 2940;
                            break;
                        case "V":
                            startIndex = 2941;
                            endIndex = 2952;
                            break;
                        case "W":
                            startIndex = 2953;
                            endIndex = 2957;
                            break;
                        case "X":
                            startIndex = 2958;
                            endIndex = 2962;
                            break;
                        case "Y":
                            startIndex = 2963;
                            endIndex = 2974;
                            break;
                        case "Z":
                            startIndex = 2975;
                            endIndex = 2979;
                            break;
                    }
                    break;
                // Before-neighbour "I": slices from 2980 to 3439, 460 entries.
                case "I":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 2980;
                            endIndex = 3003;
                            break;
                        case "B":
                            startIndex = 3004;
                            endIndex = 3021;
                            break;
                        case "C":
                            startIndex = 3022;
                            endIndex = 3042;
                            break;
                        case "D":
                            startIndex = 3043;
                            endIndex = 3061;
                            break;
                        case "E":
                            startIndex = 3062;
                            endIndex = 3086;
                            break;
                        case "F":
                            startIndex = 3087;
                            endIndex = 3102;
                            break;
                        case "G":
                            startIndex = 3103;
                            endIndex = 3116;
                            break;
                        case "H":
                            startIndex = 3117;
                            endIndex = 3134;
                            break;
                        case "I":
                            startIndex = 3135;
                            endIndex = 3158;
                            break;
                        case "J":
                            startIndex = 3159;
                            endIndex = 3169;
                            break;
                        case "K":
                            startIndex = 3170;
                            endIndex = 3184;
                            break;
                        case "L":
                            startIndex = 3185;
                            endIndex = 3205;
                            break;
                        case "M":
                            startIndex = 3206;
                            endIndex = 3225;
                            break;
                        case "N":
                            startIndex = 3226;
                            endIndex = 3245;
                            break;
                        case "O":
                            startIndex = 3246;
                            endIndex = 3269;
                            break;
                        case "P":
                            startIndex = 3270;
                            endIndex = 3288;
                            break;
                        case "Q":
                            startIndex = 3289;
                            endIndex = 3294;
                            break;
                        case "R":
                            startIndex = 3295;
                            endIndex = 3316;
                            break;
                        case "S":
                            startIndex = 3317;
                            endIndex = 3338;
                            break;
                        case "T":
                            startIndex = 3339;
                            endIndex = 3361;
                            break;
                        case "U":
                            startIndex = 3362;
                            endIndex = 3382;
                            break;
                        case "V":
                            startIndex = 3383;
                            endIndex = 3392;
                            break;
                        case "W":
                            startIndex = 3393;
                            endIndex = 3405;
                            break;
                        case "X":
                            startIndex = 3406;
                            endIndex = 3410;
                            break;
                        case "Y":
                            startIndex = 3411;
                            endIndex = 3428;
                            break;
                        case "Z":
                            startIndex = 3429;
                            endIndex = 3439;
                            break;
                    }
                    break;
                // Before-neighbour "J": slices from 3440 to 3604, 165 entries, among the smaller
                // groups.
                case "J":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 3440;
                            endIndex = 3451;
                            break;
                        case "B":
                            startIndex = 3452;
                            endIndex = 3457;
                            break;
                        case "C":
                            startIndex = 3458;
                            endIndex = 3464;
                            break;
                        case "D":
                            startIndex = 3465;
                            endIndex = 3470;
                            break;
                        case "E":
                            startIndex = 3471;
                            endIndex = 3481;
                            break;
                        case "F":
                            startIndex = 3482;
                            endIndex = 3485;
                            break;
                        case "G":
                            startIndex = 3486;
                            endIndex = 3490;
                            break;
                        case "H":
                            startIndex = 3491;
                            endIndex = 3497;
                            break;
                        case "I":
                            startIndex = 3498;
                            endIndex = 3505;
                            break;
                        case "J":
                            startIndex = 3506;
                            endIndex = 3509;
                            break;
                        case "K":
                            startIndex = 3510;
                            endIndex = 3516;
                            break;
                        case "L":
                            startIndex = 3517;
                            endIndex = 3524;
                            break;
                        case "M":
                            startIndex = 3525;
                            endIndex = 3530;
                            break;
                        case "N":
                            startIndex = 3531;
                            endIndex = 3536;
                            break;
                        case "O":
                            startIndex = 3537;
                            endIndex = 3546;
                            break;
                        case "P":
                            startIndex = 3547;
                            endIndex = 3554;
                            break;
                        // One entry, 3555, for "J" then "Q".
                        case "Q":
                            startIndex = 3555;
                            endIndex = 3555;
                            break;
                        case "R":
                            startIndex = 3556;
                            endIndex = 3563;
                            break;
                        case "S":
                            startIndex = 3564;
                            endIndex = 3576;
                            break;
                        case "T":
                            startIndex = 3577;
                            endIndex = 3581;
                            break;
                        case "U":
                            startIndex = 3582;
                            endIndex = 3586;
                            break;
                        case "V":
                            startIndex = 3587;
                            endIndex = 3591;
                            break;
                        case "W":
                            startIndex = 3592;
                            endIndex = 3595;
                            break;
                        case "X":
                            startIndex = 3596;
                            endIndex = 3597;
                            break;
                        case "Y":
                            startIndex = 3598;
                            endIndex = 3600;
                            break;
                        case "Z":
                            startIndex = 3601;
                            endIndex = 3604;
                            break;
                    }
                    break;
                // Before-neighbour "K": slices from 3605 to 3869, 265 entries. "K" then "Q" is
                // empty and "K" then "R" starts at the same 3785.
                case "K":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 3605;
                            endIndex = 3627;
                            break;
                        case "B":
                            startIndex = 3628;
                            endIndex = 3635;
                            break;
                        case "C":
                            startIndex = 3636;
                            endIndex = 3642;
                            break;
                        case "D":
                            startIndex = 3643;
                            endIndex = 3651;
                            break;
                        case "E":
                            startIndex = 3652;
                            endIndex = 3671;
                            break;
                        case "F":
                            startIndex = 3672;
                            endIndex = 3676;
                            break;
                        case "G":
                            startIndex = 3677;
                            endIndex = 3682;
                            break;
                        case "H":
                            startIndex = 3683;
                            endIndex = 3692;
                            break;
                        case "I":
                            startIndex = 3693;
                            endIndex = 3711;
                            break;
                        case "J":
                            startIndex = 3712;
                            endIndex = 3713;
                            break;
                        case "K":
                            startIndex = 3714;
                            endIndex = 3720;
                            break;
                        case "L":
                            startIndex = 3721;
                            endIndex = 3731;
                            break;
                        case "M":
                            startIndex = 3732;
                            endIndex = 3741;
                            break;
                        case "N":
                            startIndex = 3742;
                            endIndex = 3750;
                            break;
                        case "O":
                            startIndex = 3751;
                            endIndex = 3772;
                            break;
                        case "P":
                            startIndex = 3773;
                            endIndex = 3784;
                            break;
                        case "Q":
                            // When endIndex is smaller than startIndex, the caller's
                            // loop runs zero times. No candidate is examined and the fallback
                            // inside the loop is never reached. The same holds for the other pairs
                            // here with a lower end.
                            startIndex = 3785;
                            endIndex = 3784;
                            break;
                        case "R":
                            startIndex = 3785;
                            endIndex = 3800;
                            break;
                        case "S":
                            startIndex = 3801;
                            endIndex = 3812;
                            break;
                        case "T":
                            startIndex = 3813;
                            endIndex = 3822;
                            break;
                        case "U":
                            startIndex = 3823;
                            endIndex = 3838;
                            break;
                        case "V":
                            startIndex = 3839;
                            endIndex = 3844;
                            break;
                        case "W":
                            startIndex = 3845;
                            endIndex = 3852;
                            break;
                        // One entry, 3853, for "K" then "X".
                        case "X":
                            startIndex = 3853;
                            endIndex = 3853;
                            break;
                        case "Y":
                            startIndex = 3854;
                            endIndex = 3863;
                            break;
                        case "Z":
                            startIndex = 3864;
                            endIndex = 3869;
                            break;
                    }
                    break;
                // Before-neighbour "L": slices from 3870 to 4270, 401 entries.
                case "L":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 3870;
                            endIndex = 3893;
                            break;
                        case "B":
                            startIndex = 3894;
                            endIndex = 3909;
                            break;
                        case "C":
                            startIndex = 3910;
                            endIndex = 3926;
                            break;
                        case "D":
                            startIndex = 3927;
                            endIndex = 3939;
                            break;
                        case "E":
                            startIndex = 3940;
                            endIndex = 3963;
                            break;
                        case "F":
                            startIndex = 3964;
                            endIndex = 3975;
                            break;
                        case "G":
                            startIndex = 3976;
                            endIndex = 3988;
                            break;
                        case "H":
                            startIndex = 3989;
                            endIndex = 4005;
                            break;
                        case "I":
                            startIndex = 4006;
                            endIndex = 4029;
                            break;
                        case "J":
                            startIndex = 4030;
                            endIndex = 4034;
                            break;
                        case "K":
                            startIndex = 4035;
                            endIndex = 4045;
                            break;
                        case "L":
                            startIndex = 4046;
                            endIndex = 4062;
                            break;
                        case "M":
                            startIndex = 4063;
                            endIndex = 4079;
                            break;
                        case "N":
                            startIndex = 4080;
                            endIndex = 4092;
                            break;
                        case "O":
                            startIndex = 4093;
                            endIndex = 4116;
                            break;
                        case "P":
                            startIndex = 4117;
                            endIndex = 4130;
                            break;
                        case "Q":
                            startIndex = 4131;
                            endIndex = 4137;
                            break;
                        case "R":
                            startIndex = 4138;
                            endIndex = 4155;
                            break;
                        case "S":
                            startIndex = 4156;
                            endIndex = 4174;
                            break;
                        case "T":
                            startIndex = 4175;
                            endIndex = 4190;
                            break;
                        case "U":
                            startIndex = 4191;
                            endIndex = 4210;
                            break;
                        case "V":
                            startIndex = 4211;
                            endIndex = 4222;
                            break;
                        case "W":
                            startIndex = 4223;
                            endIndex = 4238;
                            break;
                        case "X":
                            startIndex = 4239;
                            endIndex = 4245;
                            break;
                        case "Y":
                            startIndex = 4246;
                            endIndex = 4263;
                            break;
                        case "Z":
                            startIndex = 4264;
                            endIndex = 4270;
                            break;
                    }
                    break;
                // Before-neighbour "M": slices from 4271 to 4637, 367 entries.
                case "M":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 4271;
                            endIndex = 4293;
                            break;
                        case "B":
                            startIndex = 4294;
                            endIndex = 4306;
                            break;
                        case "C":
                            startIndex = 4307;
                            endIndex = 4325;
                            break;
                        case "D":
                            startIndex = 4326;
                            endIndex = 4345;
                            break;
                        case "E":
                            startIndex = 4346;
                            endIndex = 4367;
                            break;
                        case "F":
                            startIndex = 4368;
                            endIndex = 4381;
                            break;
                        case "G":
                            startIndex = 4382;
                            endIndex = 4393;
                            break;
                        case "H":
                            startIndex = 4394;
                            endIndex = 4406;
                            break;
                        case "I":
                            startIndex = 4407;
                            endIndex = 4427;
                            break;
                        case "J":
                            startIndex = 4428;
                            endIndex = 4432;
                            break;
                        case "K":
                            startIndex = 4433;
                            endIndex = 4441;
                            break;
                        case "L":
                            startIndex = 4442;
                            endIndex = 4457;
                            break;
                        case "M":
                            startIndex = 4458;
                            endIndex = 4470;
                            break;
                        case "N":
                            startIndex = 4471;
                            endIndex = 4484;
                            break;
                        case "O":
                            startIndex = 4485;
                            endIndex = 4503;
                            break;
                        case "P":
                            startIndex = 4504;
                            endIndex = 4519;
                            break;
                        case "Q":
                            startIndex = 4520;
                            endIndex = 4524;
                            break;
                        case "R":
                            startIndex = 4525;
                            endIndex = 4542;
                            break;
                        case "S":
                            startIndex = 4543;
                            endIndex = 4563;
                            break;
                        case "T":
                            startIndex = 4564;
                            endIndex = 4579;
                            break;
                        case "U":
                            startIndex = 4580;
                            endIndex = 4596;
                            break;
                        case "V":
                            startIndex = 4597;
                            endIndex = 4604;
                            break;
                        case "W":
                            startIndex = 4605;
                            endIndex = 4611;
                            break;
                        case "X":
                            startIndex = 4612;
                            endIndex = 4618;
                            break;
                        case "Y":
                            startIndex = 4619;
                            endIndex = 4631;
                            break;
                        case "Z":
                            startIndex = 4632;
                            endIndex = 4637;
                            break;
                    }
                    break;
                // Before-neighbour "N": slices from 4638 to 5058, 421 entries.
                case "N":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 4638;
                            endIndex = 4661;
                            break;
                        case "B":
                            startIndex = 4662;
                            endIndex = 4673;
                            break;
                        case "C":
                            startIndex = 4674;
                            endIndex = 4692;
                            break;
                        case "D":
                            startIndex = 4693;
                            endIndex = 4706;
                            break;
                        case "E":
                            startIndex = 4707;
                            endIndex = 4731;
                            break;
                        case "F":
                            startIndex = 4732;
                            endIndex = 4746;
                            break;
                        case "G":
                            startIndex = 4747;
                            endIndex = 4757;
                            break;
                        case "H":
                            startIndex = 4758;
                            endIndex = 4774;
                            break;
                        case "I":
                            startIndex = 4775;
                            endIndex = 4799;
                            break;
                        case "J":
                            startIndex = 4800;
                            endIndex = 4808;
                            break;
                        case "K":
                            startIndex = 4809;
                            endIndex = 4820;
                            break;
                        case "L":
                            startIndex = 4821;
                            endIndex = 4837;
                            break;
                        case "M":
                            startIndex = 4838;
                            endIndex = 4852;
                            break;
                        case "N":
                            startIndex = 4853;
                            endIndex = 4866;
                            break;
                        case "O":
                            startIndex = 4867;
                            endIndex = 4890;
                            break;
                        case "P":
                            startIndex = 4891;
                            endIndex = 4908;
                            break;
                        case "Q":
                            startIndex = 4909;
                            endIndex = 4914;
                            break;
                        case "R":
                            startIndex = 4915;
                            endIndex = 4933;
                            break;
                        case "S":
                            startIndex = 4934;
                            endIndex = 4954;
                            break;
                        case "T":
                            startIndex = 4955;
                            endIndex = 4973;
                            break;
                        case "U":
                            startIndex = 4974;
                            endIndex = 4997;
                            break;
                        case "V":
                            startIndex = 4998;
                            endIndex = 5009;
                            break;
                        case "W":
                            startIndex = 5010;
                            endIndex = 5022;
                            break;
                        case "X":
                            startIndex = 5023;
                            endIndex = 5029;
                            break;
                        case "Y":
                            startIndex = 5030;
                            endIndex = 5049;
                            break;
                        case "Z":
                            startIndex = 5050;
                            endIndex = 5058;
                            break;
                    }
                    break;
                // Before-neighbour "O": slices from 5059 to 5550, 492 entries.
                case "O":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 5059;
                            endIndex = 5082;
                            break;
                        case "B":
                            startIndex = 5083;
                            endIndex = 5101;
                            break;
                        case "C":
                            startIndex = 5102;
                            endIndex = 5123;
                            break;
                        case "D":
                            startIndex = 5124;
                            endIndex = 5143;
                            break;
                        case "E":
                            startIndex = 5144;
                            endIndex = 5167;
                            break;
                        case "F":
                            startIndex = 5168;
                            endIndex = 5187;
                            break;
                        case "G":
                            startIndex = 5188;
                            endIndex = 5206;
                            break;
                        case "H":
                            startIndex = 5207;
                            endIndex = 5225;
                            break;
                        case "I":
                            startIndex = 5226;
                            endIndex = 5249;
                            break;
                        case "J":
                            startIndex = 5250;
                            endIndex = 5254;
                            break;
                        case "K":
                            startIndex = 5255;
                            endIndex = 5271;
                            break;
                        case "L":
                            startIndex = 5272;
                            endIndex = 5295;
                            break;
                        case "M":
                            startIndex = 5296;
                            endIndex = 5315;
                            break;
                        case "N":
                            startIndex = 5316;
                            endIndex = 5338;
                            break;
                        case "O":
                            startIndex = 5339;
                            endIndex = 5362;
                            break;
                        case "P":
                            startIndex = 5363;
                            endIndex = 5379;
                            break;
                        case "Q":
                            startIndex = 5380;
                            endIndex = 5389;
                            break;
                        case "R":
                            startIndex = 5390;
                            endIndex = 5409;
                            break;
                        case "S":
                            startIndex = 5410;
                            endIndex = 5433;
                            break;
                        case "T":
                            startIndex = 5434;
                            endIndex = 5457;
                            break;
                        case "U":
                            startIndex = 5458;
                            endIndex = 5481;
                            break;
                        case "V":
                            startIndex = 5482;
                            endIndex = 5495;
                            break;
                        case "W":
                            startIndex = 5496;
                            endIndex = 5511;
                            break;
                        case "X":
                            startIndex = 5512;
                            endIndex = 5518;
                            break;
                        case "Y":
                            startIndex = 5519;
                            endIndex = 5538;
                            break;
                        case "Z":
                            startIndex = 5539;
                            endIndex = 5550;
                            break;
                    }
                    break;
                // Before-neighbour "P": slices from 5551 to 5913, 363 entries.
                case "P":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 5551;
                            endIndex = 5573;
                            break;
                        case "B":
                            startIndex = 5574;
                            endIndex = 5585;
                            break;
                        case "C":
                            startIndex = 5586;
                            endIndex = 5605;
                            break;
                        case "D":
                            startIndex = 5606;
                            endIndex = 5621;
                            break;
                        case "E":
                            startIndex = 5622;
                            endIndex = 5643;
                            break;
                        case "F":
                            startIndex = 5644;
                            endIndex = 5656;
                            break;
                        case "G":
                            startIndex = 5657;
                            endIndex = 5670;
                            break;
                        case "H":
                            startIndex = 5671;
                            endIndex = 5679;
                            break;
                        case "I":
                            startIndex = 5680;
                            endIndex = 5700;
                            break;
                        case "J":
                            startIndex = 5701;
                            endIndex = 5705;
                            break;
                        case "K":
                            startIndex = 5706;
                            endIndex = 5715;
                            break;
                        case "L":
                            startIndex = 5716;
                            endIndex = 5732;
                            break;
                        case "M":
                            startIndex = 5733;
                            endIndex = 5749;
                            break;
                        case "N":
                            startIndex = 5750;
                            endIndex = 5760;
                            break;
                        case "O":
                            startIndex = 5761;
                            endIndex = 5780;
                            break;
                        case "P":
                            startIndex = 5781;
                            endIndex = 5798;
                            break;
                        case "Q":
                            startIndex = 5799;
                            endIndex = 5802;
                            break;
                        case "R":
                            startIndex = 5803;
                            endIndex = 5822;
                            break;
                        case "S":
                            startIndex = 5823;
                            endIndex = 5843;
                            break;
                        case "T":
                            startIndex = 5844;
                            endIndex = 5861;
                            break;
                        case "U":
                            startIndex = 5862;
                            endIndex = 5878;
                            break;
                        case "V":
                            startIndex = 5879;
                            endIndex = 5885;
                            break;
                        case "W":
                            startIndex = 5886;
                            endIndex = 5891;
                            break;
                        case "X":
                            startIndex = 5892;
                            endIndex = 5897;
                            break;
                        case "Y":
                            startIndex = 5898;
                            endIndex = 5907;
                            break;
                        case "Z":
                            startIndex = 5908;
                            endIndex = 5913;
                            break;
                    }
                    break;
                // Before-neighbour "Q": slices from 5914 to 5960, only 47 entries. Many inner
                // cases here are empty or single entries, so most pairs with "Q" before the slot
                // end with nothing examined or with one candidate.
                case "Q":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 5914;
                            endIndex = 5919;
                            break;
                        case "B":
                            startIndex = 5920;
                            endIndex = 5921;
                            break;
                        // Empty slice, since 5921 is below 5922; "Q" then "D" starts at the same
                        // 5922, so an empty slice uses no entries.
                        case "C":
                            startIndex = 5922;
                            endIndex = 5921;
                            break;
                        case "D":
                            startIndex = 5922;
                            endIndex = 5929;
                            break;
                        case "E":
                            startIndex = 5930;
                            endIndex = 5931;
                            break;
                        // Empty again; "Q" then "G" starts at the same 5932 and holds only that
                        // one entry.
                        case "F":
                            startIndex = 5932;
                            endIndex = 5931;
                            break;
                        case "G":
                            startIndex = 5932;
                            endIndex = 5932;
                            break;
                        case "H":
                            startIndex = 5933;
                            endIndex = 5933;
                            break;
                        case "I":
                            startIndex = 5934;
                            endIndex = 5937;
                            break;
                        // Empty, as are "Q" then "K"; both use start 5938, which "Q" then "L" then
                        // takes for 5938 to 5939.
                        case "J":
                            startIndex = 5938;
                            endIndex = 5937;
                            break;
                        case "K":
                            startIndex = 5938;
                            endIndex = 5937;
                            break;
                        case "L":
                            startIndex = 5938;
                            endIndex = 5939;
                            break;
                        case "M":
                            startIndex = 5940;
                            endIndex = 5941;
                            break;
                        case "N":
                            startIndex = 5942;
                            endIndex = 5943;
                            break;
                        case "O":
                            startIndex = 5944;
                            endIndex = 5944;
                            break;
                        // Empty, like "Q" then "Q" after it; "Q" then "R" takes 5945 to 5946.
                        case "P":
                            startIndex = 5945;
                            endIndex = 5944;
                            break;
                        case "Q":
                            startIndex = 5945;
                            endIndex = 5944;
                            break;
                        case "R":
                            startIndex = 5945;
                            endIndex = 5946;
                            break;
                        case "S":
                            startIndex = 5947;
                            endIndex = 5953;
                            break;
                        case "T":
                            startIndex = 5954;
                            endIndex = 5955;
                            break;
                        case "U":
                            startIndex = 5956;
                            endIndex = 5957;
                            break;
                        // Empty, and "W" and "X" after it are empty too; "Q" then "Y" takes 5958
                        // to 5959.
                        case "V":
                            startIndex = 5958;
                            endIndex = 5957;
                            break;
                        case "W":
                            startIndex = 5958;
                            endIndex = 5957;
                            break;
                        case "X":
                            startIndex = 5958;
                            endIndex = 5957;
                            break;
                        case "Y":
                            startIndex = 5958;
                            endIndex = 5959;
                            break;
                        // One entry, 5960, the end of the "Q" group.
                        case "Z":
                            startIndex = 5960;
                            endIndex = 5960;
                            break;
                    }
                    break;
                // Before-neighbour "R": slices from 5961 to 6391, 431 entries.
                case "R":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 5961;
                            endIndex = 5984;
                            break;
                        case "B":
                            startIndex = 5985;
                            endIndex = 6001;
                            break;
                        case "C":
                            startIndex = 6002;
                            endIndex = 6019;
                            break;
                        case "D":
                            startIndex = 6020;
                            endIndex = 6033;
                            break;
                        case "E":
                            startIndex = 6034;
                            endIndex = 6058;
                            break;
                        case "F":
                            startIndex = 6059;
                            endIndex = 6074;
                            break;
                        case "G":
                            startIndex = 6075;
                            endIndex = 6086;
                            break;
                        case "H":
                            startIndex = 6087;
                            endIndex = 6105;
                            break;
                        case "I":
                            startIndex = 6106;
                            endIndex = 6130;
                            break;
                        case "J":
                            startIndex = 6131;
                            endIndex = 6136;
                            break;
                        case "K":
                            startIndex = 6137;
                            endIndex = 6147;
                            break;
                        case "L":
                            startIndex = 6148;
                            endIndex = 6167;
                            break;
                        case "M":
                            startIndex = 6168;
                            endIndex = 6184;
                            break;
                        case "N":
                            startIndex = 6185;
                            endIndex = 6202;
                            break;
                        case "O":
                            startIndex = 6203;
                            endIndex = 6226;
                            break;
                        case "P":
                            startIndex = 6227;
                            endIndex = 6242;
                            break;
                        case "Q":
                            startIndex = 6243;
                            endIndex = 6248;
                            break;
                        case "R":
                            startIndex = 6249;
                            endIndex = 6267;
                            break;
                        case "S":
                            startIndex = 6268;
                            endIndex = 6289;
                            break;
                        case "T":
                            startIndex = 6290;
                            endIndex = 6306;
                            break;
                        case "U":
                            startIndex = 6307;
                            endIndex = 6330;
                            break;
                        case "V":
                            startIndex = 6331;
                            endIndex = 6342;
                            break;
                        case "W":
                            startIndex = 6343;
                            endIndex = 6355;
                            break;
                        case "X":
                            startIndex = 6356;
                            endIndex = 6362;
                            break;
                        case "Y":
                            startIndex = 6363;
                            endIndex = 6383;
                            break;
                        case "Z":
                            startIndex = 6384;
                            endIndex = 6391;
                            break;
                    }
                    break;
                // Before-neighbour "S": slices from 6392 to 6793, 402 entries.
                case "S":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 6392;
                            endIndex = 6415;
                            break;
                        case "B":
                            startIndex = 6416;
                            endIndex = 6431;
                            break;
                        case "C":
                            startIndex = 6432;
                            endIndex = 6451;
                            break;
                        case "D":
                            startIndex = 6452;
                            endIndex = 6468;
                            break;
                        case "E":
                            startIndex = 6469;
                            endIndex = 6491;
                            break;
                        case "F":
                            startIndex = 6492;
                            endIndex = 6505;
                            break;
                        case "G":
                            startIndex = 6506;
                            endIndex = 6515;
                            break;
                        case "H":
                            startIndex = 6516;
                            endIndex = 6527;
                            break;
                        case "I":
                            startIndex = 6528;
                            endIndex = 6551;
                            break;
                        case "J":
                            startIndex = 6552;
                            endIndex = 6555;
                            break;
                        case "K":
                            startIndex = 6556;
                            endIndex = 6566;
                            break;
                        case "L":
                            startIndex = 6567;
                            endIndex = 6584;
                            break;
                        case "M":
                            startIndex = 6585;
                            endIndex = 6602;
                            break;
                        case "N":
                            startIndex = 6603;
                            endIndex = 6618;
                            break;
                        case "O":
                            startIndex = 6619;
                            endIndex = 6641;
                            break;
                        case "P":
                            startIndex = 6642;
                            endIndex = 6660;
                            break;
                        case "Q":
                            startIndex = 6661;
                            endIndex = 6667;
                            break;
                        case "R":
                            startIndex = 6668;
                            endIndex = 6690;
                            break;
                        case "S":
                            startIndex = 6691;
                            endIndex = 6712;
                            break;
                        case "T":
                            startIndex = 6713;
                            endIndex = 6731;
                            break;
                        case "U":
                            startIndex = 6732;
                            endIndex = 6753;
                            break;
                        case "V":
                            startIndex = 6754;
                            endIndex = 6761;
                            break;
                        case "W":
                            startIndex = 6762;
                            endIndex = 6768;
                            break;
                        case "X":
                            startIndex = 6769;
                            endIndex = 6773;
                            break;
                        case "Y":
                            startIndex = 6774;
                            endIndex = 6788;
                            break;
                        case "Z":
                            startIndex = 6789;
                            endIndex = 6793;
                            break;
                    }
                    break;
                    // Before-neighbour "T": slices from 6794 to 7188, 395 entries.
                    case "T":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 6794;
                            endIndex = 6817;
                            break;
                        case "B":
                            startIndex = 6818;
                            endIndex = 6827;
                            break;
                        case "C":
                            startIndex = 6828;
                            endIndex = 6846;
                            break;
                        case "D":
                            startIndex = 6847;
                            endIndex = 6861;
                            break;
                        case "E":
                            startIndex = 6862;
                            endIndex = 6885;
                            break;
                        case "F":
                            startIndex = 6886;
                            endIndex = 6900;
                            break;
                        case "G":
                            startIndex = 6901;
                            endIndex = 6910;
                            break;
                        case "H":
                            startIndex = 6911;
                            endIndex = 6924;
                            break;
                        case "I":
                            startIndex = 6925;
                            endIndex = 6948;
                            break;
                        case "J":
                            startIndex = 6949;
                            endIndex = 6954;
                            break;
                        case "K":
                            startIndex = 6955;
                            endIndex = 6963;
                            break;
                        case "L":
                            startIndex = 6964;
                            endIndex = 6981;
                            break;
                        case "M":
                            startIndex = 6982;
                            endIndex = 6997;
                            break;
                        case "N":
                            startIndex = 6998;
                            endIndex = 7010;
                            break;
                        case "O":
                            startIndex = 7011;
                            endIndex = 7034;
                            break;
                        case "P":
                            startIndex = 7035;
                            endIndex = 7054;
                            break;
                        case "Q":
                            startIndex = 7055;
                            endIndex = 7059;
                            break;
                        case "R":
                            startIndex = 7060;
                            endIndex = 7079;
                            break;
                        case "S":
                            startIndex = 7080;
                            endIndex = 7100;
                            break;
                        case "T":
                            startIndex = 7101;
                            endIndex = 7118;
                            break;
                        case "U":
                            startIndex = 7119;
                            endIndex = 7138;
                            break;
                        case "V":
                            startIndex = 7139;
                            endIndex = 7150;
                            break;
                        case "W":
                            startIndex = 7151;
                            endIndex = 7160;
                            break;
                        case "X":
                            startIndex = 7161;
                            endIndex = 7166;
                            break;
                        case "Y":
                            startIndex = 7167;
                            endIndex = 7181;
                            break;
                        case "Z":
                            startIndex = 7182;
                            endIndex = 7188;
                            break;
                    }
                    break;
                    // Before-neighbour "U": slices from 7189 to 7607, 419 entries.
                    case "U":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 7189;
                            endIndex = 7211;
                            break;
                        case "B":
                            startIndex = 7212;
                            endIndex = 7231;
                            break;
                        case "C":
                            startIndex = 7232;
                            endIndex = 7251;
                            break;
                        case "D":
                            startIndex = 7252;
                            endIndex = 7267;
                            break;
                        case "E":
                            startIndex = 7268;
                            endIndex = 7290;
                            break;
                        case "F":
                            startIndex = 7291;
                            endIndex = 7303;
                            break;
                        case "G":
                            startIndex = 7304;
                            endIndex = 7319;
                            break;
                        case "H":
                            startIndex = 7320;
                            endIndex = 7336;
                            break;
                        case "I":
                            startIndex = 7337;
                            endIndex = 7358;
                            break;
                        case "J":
                            startIndex = 7359;
                            endIndex = 7363;
                            break;
                        case "K":
                            startIndex = 7364;
                            endIndex = 7374;
                            break;
                        case "L":
                            startIndex = 7375;
                            endIndex = 7394;
                            break;
                        case "M":
                            startIndex = 7395;
                            endIndex = 7413;
                            break;
                        case "N":
                            startIndex = 7414;
                            endIndex = 7431;
                            break;
                        case "O":
                            startIndex = 7432;
                            endIndex = 7452;
                            break;
                        case "P":
                            startIndex = 7453;
                            endIndex = 7466;
                            break;
                        case "Q":
                            startIndex = 7467;
                            endIndex = 7472;
                            break;
                        case "R":
                            startIndex = 7473;
                            endIndex = 7492;
                            break;
                        case "S":
                            startIndex = 7493;
                            endIndex = 7512;
                            break;
                        case "T":
                            startIndex = 7513;
                            endIndex = 7531;
                            break;
                        case "U":
                            startIndex = 7532;
                            endIndex = 7555;
                            break;
                        case "V":
                            startIndex = 7556;
                            endIndex = 7569;
                            break;
                        case "W":
                            startIndex = 7570;
                            endIndex = 7580;
                            break;
                        case "X":
                            startIndex = 7581;
                            endIndex = 7583;
                            break;
                        case "Y":
                            startIndex = 7584;
                            endIndex = 7597;
                            break;
                        case "Z":
                            startIndex = 7598;
                            endIndex = 7607;
                            break;
                    }
                    break;
                    // Before-neighbour "V": slices from 7608 to 7792, 185 entries.
                    case "V":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 7608;
                            endIndex = 7621;
                            break;
                        case "B":
                            startIndex = 7622;
                            endIndex = 7625;
                            break;
                        case "C":
                            startIndex = 7626;
                            endIndex = 7631;
                            break;
                        case "D":
                            startIndex = 7632;
                            endIndex = 7641;
                            break;
                        case "E":
                            startIndex = 7642;
                            endIndex = 7657;
                            break;
                        case "F":
                            startIndex = 7658;
                            endIndex = 7663;
                            break;
                        case "G":
                            startIndex = 7664;
                            endIndex = 7668;
                            break;
                        case "H":
                            startIndex = 7669;
                            endIndex = 7674;
                            break;
                        case "I":
                            startIndex = 7675;
                            endIndex = 7689;
                            break;
                        case "J":
                            startIndex = 7690;
                            endIndex = 7693;
                            break;
                        case "K":
                            startIndex = 7694;
                            endIndex = 7698;
                            break;
                        case "L":
                            startIndex = 7699;
                            endIndex = 7705;
                            break;
                        case "M":
                            startIndex = 7706;
                            endIndex = 7711;
                            break;
                        case "N":
                            startIndex = 7712;
                            endIndex = 7719;
                            break;
                        case "O":
                            startIndex = 7720;
                            endIndex = 7729;
                            break;
                        case "P":
                            startIndex = 7730;
                            endIndex = 7735;
                            break;
                        // One entry, 7736, for "V" then "Q".
                        case "Q":
                            startIndex = 7736;
                            endIndex = 7736;
                            break;
                        case "R":
                            startIndex = 7737;
                            endIndex = 7744;
                            break;
                        case "S":
                            startIndex = 7745;
                            endIndex = 7758;
                            break;
                        case "T":
                            startIndex = 7759;
                            endIndex = 7766;
                            break;
                        case "U":
                            startIndex = 7767;
                            endIndex = 7771;
                            break;
                        case "V":
                            startIndex = 7772;
                            endIndex = 7775;
                            break;
                        case "W":
                            startIndex = 7776;
                            endIndex = 7778;
                            break;
                        case "X":
                            startIndex = 7779;
                            endIndex = 7782;
                            break;
                        case "Y":
                            startIndex = 7783;
                            endIndex = 7788;
                            break;
                        case "Z":
                            startIndex = 7789;
                            endIndex = 7792;
                            break;
                    }
                    break;
                    // Before-neighbour "W": slices from 7793 to 8035, 243 entries.
                    case "W":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 7793;
                            endIndex = 7808;
                            break;
                        case "B":
                            startIndex = 7809;
                            endIndex = 7815;
                            break;
                        case "C":
                            startIndex = 7816;
                            endIndex = 7826;
                            break;
                        case "D":
                            startIndex = 7827;
                            endIndex = 7835;
                            break;
                        case "E":
                            startIndex = 7836;
                            endIndex = 7852;
                            break;
                        case "F":
                            startIndex = 7853;
                            endIndex = 7858;
                            break;
                        case "G":
                            startIndex = 7859;
                            endIndex = 7865;
                            break;
                        case "H":
                            startIndex = 7866;
                            endIndex = 7875;
                            break;
                        case "I":
                            startIndex = 7876;
                            endIndex = 7893;
                            break;
                        case "J":
                            startIndex = 7894;
                            endIndex = 7895;
                            break;
                        case "K":
                            startIndex = 7896;
                            endIndex = 7900;
                            break;
                        case "L":
                            startIndex = 7901;
                            endIndex = 7913;
                            break;
                        case "M":
                            startIndex = 7914;
                            endIndex = 7923;
                            break;
                        case "N":
                            startIndex = 7924;
                            endIndex = 7931;
                            break;
                        case "O":
                            startIndex = 7932;
                            endIndex = 7946;
                            break;
                        case "P":
                            startIndex = 7947;
                            endIndex = 7955;
                            break;
                        // One entry, 7956, for "W" then "Q".
                        case "Q":
                            startIndex = 7956;
                            endIndex = 7956;
                            break;
                        case "R":
                            startIndex = 7957;
                            endIndex = 7968;
                            break;
                        case "S":
                            startIndex = 7969;
                            endIndex = 7985;
                            break;
                        case "T":
                            startIndex = 7986;
                            endIndex = 7995;
                            break;
                        case "U":
                            startIndex = 7996;
                            endIndex = 8007;
                            break;
                        case "V":
                            startIndex = 8008;
                            endIndex = 8011;
                            break;
                        case "W":
                            startIndex = 8012;
                            endIndex = 8017;
                            break;
                        case "X":
                            startIndex = 8018;
                            endIndex = 8020;
                            break;
                        case "Y":
                            startIndex = 8021;
                            endIndex = 8031;
                            break;
                        case "Z":
                            startIndex = 8032;
                            endIndex = 8035;
                            break;
                    }
                    break;
                    // Before-neighbour "X": slices from 8036 to 8197, 162 entries.
                    case "X":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 8036;
                            endIndex = 8047;
                            break;
                        case "B":
                            startIndex = 8048;
                            endIndex = 8051;
                            break;
                        case "C":
                            startIndex = 8052;
                            endIndex = 8056;
                            break;
                        case "D":
                            startIndex = 8057;
                            endIndex = 8062;
                            break;
                        case "E":
                            startIndex = 8063;
                            endIndex = 8075;
                            break;
                        case "F":
                            startIndex = 8076;
                            endIndex = 8077;
                            break;
                        case "G":
                            startIndex = 8078;
                            endIndex = 8082;
                            break;
                        case "H":
                            startIndex = 8083;
                            endIndex = 8085;
                            break;
                        case "I":
                            startIndex = 8086;
                            endIndex = 8097;
                            break;
                        // Empty slice for "X" then "J"; "X" then "K" starts at the same 8098.
                        case "J":
                            startIndex = 8098;
                            endIndex = 8097;
                            break;
                        case "K":
                            startIndex = 8098;
                            endIndex = 8099;
                            break;
                        case "L":
                            startIndex = 8100;
                            endIndex = 8113;
                            break;
                        case "M":
                            startIndex = 8114;
                            endIndex = 8120;
                            break;
                        case "N":
                            startIndex = 8121;
                            endIndex = 8126;
                            break;
                        case "O":
                            startIndex = 8127;
                            endIndex = 8138;
                            break;
                        case "P":
                            startIndex = 8139;
                            endIndex = 8142;
                            break;
                        // One entry, 8143, for "X" then "Q".
                        case "Q":
                            startIndex = 8143;
                            endIndex = 8143;
                            break;
                        case "R":
                            startIndex = 8144;
                            endIndex = 8153;
                            break;
                        case "S":
                            startIndex = 8154;
                            endIndex = 8161;
                            break;
                        case "T":
                            startIndex = 8162;
                            endIndex = 8169;
                            break;
                        case "U":
                            startIndex = 8170;
                            endIndex = 8179;
                            break;
                        case "V":
                            startIndex = 8180;
                            endIndex = 8185;
                            break;
                        case "W":
                            startIndex = 8186;
                            endIndex = 8187;
                            break;
                        case "X":
                            startIndex = 8188;
                            endIndex = 8189;
                            break;
                        case "Y":
                            startIndex = 8190;
                            endIndex = 8195;
                            break;
                        case "Z":
                            startIndex = 8196;
                            endIndex = 8197;
                            break;
                    }
                    break;
                    // Before-neighbour "Y": slices from 8198 to 8481, 284 entries.
                    case "Y":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 8198;
                            endIndex = 8219;
                            break;
                        case "B":
                            startIndex = 8220;
                            endIndex = 8228;
                            break;
                        case "C":
                            startIndex = 8229;
                            endIndex = 8240;
                            break;
                        case "D":
                            startIndex = 8241;
                            endIndex = 8253;
                            break;
                        case "E":
                            startIndex = 8254;
                            endIndex = 8276;
                            break;
                        case "F":
                            startIndex = 8277;
                            endIndex = 8278;
                            break;
                        case "G":
                            startIndex = 8279;
                            endIndex = 8287;
                            break;
                        case "H":
                            startIndex = 8288;
                            endIndex = 8299;
                            break;
                        case "I":
                            startIndex = 8300;
                            endIndex = 8321;
                            break;
                        case "J":
                            startIndex = 8322;
                            endIndex = 8324;
                            break;
                        case "K":
                            startIndex = 8325;
                            endIndex = 8332;
                            break;
                        case "L":
                            startIndex = 8333;
                            endIndex = 8345;
                            break;
                        case "M":
                            startIndex = 8346;
                            endIndex = 8356;
                            break;
                        case "N":
                            startIndex = 8357;
                            endIndex = 8368;
                            break;
                        case "O":
                            startIndex = 8369;
                            endIndex = 8388;
                            break;
                        case "P":
                            startIndex = 8389;
                            endIndex = 8396;
                            break;
                        case "Q":
                            startIndex = 8397;
                            endIndex = 8398;
                            break;
                        case "R":
                            startIndex = 8399;
                            endIndex = 8413;
                            break;
                        case "S":
                            startIndex = 8414;
                            endIndex = 8427;
                            break;
                        case "T":
                            startIndex = 8428;
                            endIndex = 8437;
                            break;
                        case "U":
                            startIndex = 8438;
                            endIndex = 8452;
                            break;
                        case "V":
                            startIndex = 8453;
                            endIndex = 8459;
                            break;
                        case "W":
                            startIndex = 8460;
                            endIndex = 8466;
                            break;
                        // One entry, 8467, for "Y" then "X".
                        case "X":
                            startIndex = 8467;
                            endIndex = 8467;
                            break;
                        case "Y":
                            startIndex = 8468;
                            endIndex = 8477;
                            break;
                        case "Z":
                            startIndex = 8478;
                            endIndex = 8481;
                            break;
                    }
                    break;
                    // Before-neighbour "Z": slices from 8482 to 8652, 171 entries, the last group
                    // in the table.
                    case "Z":
                    switch(InGameController.Instance.gameWord[selectedRandomIndex+1])
                    {
                        case "A":
                            startIndex = 8482;
                            endIndex = 8499;
                            break;
                        case "B":
                            startIndex = 8500;
                            endIndex = 8504;
                            break;
                        case "C":
                            startIndex = 8505;
                            endIndex = 8510;
                            break;
                        case "D":
                            startIndex = 8511;
                            endIndex = 8515;
                            break;
                        case "E":
                            startIndex = 8516;
                            endIndex = 8532;
                            break;
                        case "F":
                            startIndex = 8533;
                            endIndex = 8535;
                            break;
                        case "G":
                            startIndex = 8536;
                            endIndex = 8541;
                            break;
                        case "H":
                            startIndex = 8542;
                            endIndex = 8544;
                            break;
                        case "I":
                            startIndex = 8545;
                            endIndex = 8560;
                            break;
                        case "J":
                            startIndex = 8561;
                            endIndex = 8563;
                            break;
                        case "K":
                            startIndex = 8564;
                            endIndex = 8568;
                            break;
                        case "L":
                            startIndex = 8569;
                            endIndex = 8577;
                            break;
                        case "M":
                            startIndex = 8578;
                            endIndex = 8583;
                            break;
                        case "N":
                            startIndex = 8584;
                            endIndex = 8589;
                            break;
                        case "O":
                            startIndex = 8590;
                            endIndex = 8604;
                            break;
                        case "P":
                            startIndex = 8605;
                            endIndex = 8608;
                            break;
                        // Empty slice; "Z" then "R" reuses start 8609.
                        case "Q":
                            startIndex = 8609;
                            endIndex = 8608;
                            break;
                        case "R":
                            startIndex = 8609;
                            endIndex = 8614;
                            break;
                        case "S":
                            startIndex = 8615;
                            endIndex = 8622;
                            break;
                        case "T":
                            startIndex = 8623;
                            endIndex = 8628;
                            break;
                        case "U":
                            startIndex = 8629;
                            endIndex = 8635;
                            break;
                        case "V":
                            startIndex = 8636;
                            endIndex = 8639;
                            break;
                        case "W":
                            startIndex = 8640;
                            endIndex = 8641;
                            break;
                        // Empty slice; "Z" then "Y" reuses start 8642.
                        case "X":
                            startIndex = 8642;
                            endIndex = 8641;
                            break;
                        case "Y":
                            startIndex = 8642;
                            endIndex = 8648;
                            break;
                        // Last slice in the table, 8649 to 8652; WordTrigramList must reach index
                        // 8652 for it.
                        case "Z":
                            startIndex = 8649;
                            endIndex = 8652;
                            break;
                    }
                    // Ends the "Z" case; the method then returns with the fields as last written.
                    break;
            }
        }
    }
}
