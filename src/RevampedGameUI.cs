using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handlers of the gameplay choice buttons (spin, vowel, solve) and the keypad's backspace, and the
/// state of the player's pick: the wheel prize waiting for a consonant and whether a solve is typed.
/// </summary>
public class RevampedGameUI : MonoBehaviour
{
    public static bool solving;
    public static int currentPrize;

    private static RevampedGameUI instance;

    public static RevampedGameUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<RevampedGameUI>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public static void ResetSolving()
    {
        solving = false;
        RevampedShowAlphabets.solve_counter = 0;
        RevampedSolve.solve_enter = string.Empty;
    }

    public static void ResetVariable()
    {
        currentPrize = 0;
    }

    // Also what the opponent presses: the wheel animation spins the wheel and the pointer reads it.
    public void SpinButton()
    {
        DisableChoices();
        RevampedWheel.instance.MoveWheel();
        SoundManager.instance.PlaySFX("Button");
    }

    public void VowelButton()
    {
        DisableChoices();
        foreach (string cons in RevampedShowAlphabets.consonants)
        {
            RevampedSetClickable.Disable(cons + " Button");
        }
        foreach (string vol in RevampedShowAlphabets.vowels)
        {
            if (RevampedShowAlphabets.used.Contains(vol))
                RevampedSetClickable.Disable(vol + " Button");
            else
                RevampedSetClickable.Enable(vol + " Button");
        }
        RevampedMoveBox.ShowKeyboard();
        SoundManager.instance.PlaySFX("Button");
    }

    // The keys then type into the blank tiles (RevampedShowAlphabets.SolveEntry) until Enter.
    public void SolveButton()
    {
        DisableChoices();
        ResetSolving();
        solving = true;
        RevampedShowAlphabets.i = 0;
        EnableLetterKeys();
        RevampedSetClickable.Disable("EnterButton");
        RevampedSetClickable.Disable("BackspaceButton");
        RevampedMoveBox.ShowKeyboard();
        SoundManager.instance.PlaySFX("Button");
    }

    /// <summary>
    /// Takes back the last typed letter: the revealed letters that SolveEntry appended after it go
    /// first, then the letter itself leaves its tile, solve_enter and solve_counter.
    /// </summary>
    public void BackspaceButton()
    {
        if (RevampedShowAlphabets.solve_counter <= 0)
            return;

        int index = RevampedShowAlphabets.i;
        while (index > 0 && IsRevealed(index - 1))
        {
            index--;
            RemoveLastEntry();
        }
        if (index > 0)
        {
            index--;
            RevampedCreateTiles.spawnedBlock[index].GetComponentInChildren<Text>().text = string.Empty;
            RemoveLastEntry();
            RevampedShowAlphabets.solve_counter--;
        }
        RevampedShowAlphabets.i = index;

        EnableLetterKeys();
        RevampedSetClickable.Disable("EnterButton");
        if (RevampedShowAlphabets.solve_counter == 0)
            RevampedSetClickable.Disable("BackspaceButton");
        SoundManager.instance.PlaySFX("Button");
    }

    private static bool IsRevealed(int index)
    {
        return RevampedCreateTiles.spawnedBlock[index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RevealTile");
    }

    private static void RemoveLastEntry()
    {
        if (RevampedSolve.solve_enter.Length > 0)
            RevampedSolve.solve_enter = RevampedSolve.solve_enter.Substring(0, RevampedSolve.solve_enter.Length - 1);
    }

    private static void DisableChoices()
    {
        RevampedSetClickable.Disable("SpinButton");
        RevampedSetClickable.Disable("VowelButton");
        RevampedSetClickable.Disable("SolveButton");
    }

    private static void EnableLetterKeys()
    {
        foreach (string letter in RevampedShowAlphabets.consonants)
        {
            RevampedSetClickable.Enable(letter + " Button");
        }
        foreach (string letter in RevampedShowAlphabets.vowels)
        {
            RevampedSetClickable.Enable(letter + " Button");
        }
    }
}
