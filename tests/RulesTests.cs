// Tests of the rules the gameplay jobs rest on, each through the game's own methods: the board layout, the
// opponent's candidate tiles and n-gram ranges, the letter checks, the coin floors, the ultimate shield's
// 24 hours and the main wheel's segments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    static object Call(object target, string method, params object[] args)
    {
        Type type = target as Type ?? target.GetType();
        return type.GetMethod(method, Any).Invoke(target is Type ? null : target, args);
    }

    static object Get(object target, string field)
    {
        return target.GetType().GetField(field, Any).GetValue(target);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, Any).SetValue(target, value);
    }

    // A component on a bare object, outside any scene (its Awake runs at once).
    static T Bare<T>() where T : Component
    {
        Player.Reset();
        Player.Out = new StringWriter();
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // "_" is a revealed (blank) position, any other character a letter.
    static List<string> Word(string pattern)
    {
        return pattern.Select(c => c == '_' ? string.Empty : c.ToString()).ToList();
    }

    // A round of Bronze in GameplayScene, the player on turn (seed 5 starts with the player).
    static void Round()
    {
        Harness.Round(5);
        Assert.True(InGameController.Instance.playerTurn);
    }

    // The board: rows of 8, 10, 10 and 8 tiles (no corners), the phrase read row by row from its letter tiles.
    [Fact]
    public void BoardLaysThePhraseOnRowsOf8_10_10_8()
    {
        Round();
        RevampedCreateTiles board = UnityEngine.Object.FindObjectOfType<RevampedCreateTiles>();
        List<Transform> tiles = new List<Transform>();
        for (int i = 0; i < board.transform.childCount; i++)
        {
            tiles.Add(board.transform.GetChild(i));
        }
        var rows = tiles.GroupBy(t => t.localPosition.y).OrderByDescending(g => g.Key).ToList();
        Assert.Equal(new[] { 8, 10, 10, 8 }, rows.Select(r => r.Count()));
        float left = board.origin.x, right = board.origin.x + 9 * board.xOffset;
        foreach (var row in new[] { rows[0], rows[3] })
        {
            Assert.DoesNotContain(row, t => Mathf.Approximately(t.localPosition.x, left) || Mathf.Approximately(t.localPosition.x, right));
        }
        string read = string.Concat(RevampedCreateTiles.spawnedBlock.Select(t => t.transform)
            .OrderByDescending(t => t.localPosition.y).ThenBy(t => t.localPosition.x).Select(t => t.tag.Substring(0, 1)));
        Assert.Equal(RevampedCreateTiles.word_to_solve, read);
        Assert.Equal(RevampedCreateTiles.word_to_solve.Length, tiles.Count(t => t.tag.EndsWith(" Tile")));
    }

    // padding: words fill rows of 8, 10, 10, 8; one or two rows move to the middle; each row is centred and the
    // corners of the first and last rows stay blank. Rows shown as the board's columns, "|" between rows.
    [Theory]
    [InlineData("BOLA", "|   BOLA||")]                                           // one row, moved to row 1
    [InlineData("NASI LEMAK", "|   NASI|   LEMAK|")]                              // second row by overflow, moved down
    [InlineData("DIA LARI", "| DIA LARI||")]                                      // a row filled exactly
    [InlineData("RODA EMAS PELANGI BOLEH", "   RODA|   EMAS| PELANGI|   BOLEH")]  // four rows, the first and last of 8
    public void PaddingCentresThePhraseOnTheBoard(string phrase, string board)
    {
        RevampedCreateTiles tiles = Bare<RevampedCreateTiles>();
        string[] rows = (string[])Call(tiles, "padding", new object[] { phrase.Split(' ') });
        Assert.Equal(board, string.Join("|", rows.Select(r => r.TrimEnd())));
    }

    // The opponent's candidate tiles: hidden positions next to a revealed letter.
    [Theory]
    [InlineData("_A__", new[] { 0, 2 })]   // first by its right neighbour, middle by its left; last with none
    [InlineData("__A_", new[] { 1, 3 })]   // middle by its right neighbour, last by its left; first with none
    [InlineData("A___A", new[] { 1, 3 })]  // a middle tile with no revealed neighbour is left out
    public void PossibleSelectionsAreHiddenTilesBesideARevealedOne(string shown, int[] expected)
    {
        InGameController game = Bare<InGameController>();
        game.gameWord = Word(shown);
        game.GeneratePossibleSelections();
        Assert.Equal(expected, game.notSelected.OrderBy(i => i));
    }

    // Letter checks: one uppercase letter, or (letter null) any still hidden entry of correctWord ("_" revealed).
    [Theory]
    [InlineData("Y", "consonants", false, "", true)]
    [InlineData("K", "vowels", false, "", false)]
    [InlineData(null, "consonants", true, "_Ak", true)]
    [InlineData(null, "vowels", true, "B_K", false)]
    [InlineData("A", "letters", false, "", false)]
    public void CheckIsATellsVowelsFromConsonants(string letter, string isA, bool inWord, string hidden, bool expected)
    {
        InGameController game = Bare<InGameController>();
        game.correctWord = Word(hidden);
        Assert.Equal(expected, game.CheckIsA(letter, isA, inWord));
    }

    // The n-gram ranges against the shipped lists: each range (both ends in it) holds only entries with the
    // compared letter(s) in place, and the ranges run back to back over the whole list, so every entry is reachable.
    [Fact]
    public void NGramRangesCoverTheShippedLists()
    {
        InGameController game = Bare<InGameController>();
        NGram ngram = new GameObject("NGram").AddComponent<NGram>();
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
        string[] bigrams = File.ReadAllText(Path.Combine(dir, "CombinationBigramsByCommon.txt")).Split(',');
        string[] trigrams = File.ReadAllText(Path.Combine(dir, "TriGramsSorted.txt")).Split(',');
        Assert.Equal(bigrams, ngram.WordBigramList);
        Assert.Equal(trigrams, ngram.WordTrigramList);
        List<int[]> bi = new List<int[]>(), tri = new List<int[]>();
        for (char a = 'A'; a <= 'Z'; a++)
        {
            bi.Add(Range(ngram, game, "BiGram", false, a + "_", bigrams, e => e[0] == a));
            bi.Add(Range(ngram, game, "BiGram", true, "_" + a, bigrams, e => e[1] == a));
            for (char b = 'A'; b <= 'Z'; b++)
            {
                tri.Add(Range(ngram, game, "TriGram", true, a + "_" + b, trigrams, e => e[0] == a && e[2] == b));
            }
        }
        foreach (var (ranges, list) in new[] { (bi, bigrams), (tri, trigrams) })
        {
            int next = 0;
            foreach (int[] r in ranges.OrderBy(r => r[0]).ThenBy(r => r[1]))
            {
                Assert.Equal(next, r[0]);
                next = r[1] + 1;
            }
            Assert.Equal(list.Length, next);
        }
    }

    static int[] Range(NGram ngram, InGameController game, string type, bool back, string shown, string[] list, Func<string, bool> holds)
    {
        game.gameWord = Word(shown);
        Set(ngram, "selectedRandomIndex", shown.IndexOf('_'));
        ngram.FindStartEndIndexFor(type, back);
        int start = (int)Get(ngram, "startIndex"), end = (int)Get(ngram, "endIndex");
        Assert.True(start <= end + 1 && end < list.Length, shown + ": " + start + "-" + end);
        for (int i = start; i <= end; i++)
        {
            Assert.True(holds(list[i]), shown + ": " + list[i] + " at " + i);
        }
        return new[] { start, end };
    }

    // The selections scan a range to its end: with every other guess of the range already tried, the last one is picked;
    // NGramIndexSelection guesses the last tile by the bigram with the letter before it.
    [Theory]
    [InlineData("BiGramSelection", "A_")]
    [InlineData("NGramIndexSelection", "A_")]
    [InlineData("TriGramSelection", "Q_Z")]
    public void NGramSelectionReachesTheLastEntryOfItsRange(string selection, string shown)
    {
        Round();
        NGram ngram = NGram.instance;
        InGameController.Instance.gameWord = Word(shown);
        AIPlayer.Instance.aiData.Gold = 100000;
        Set(ngram, "selectedRandomIndex", shown.IndexOf('_'));
        ngram.FindStartEndIndexFor(selection == "TriGramSelection" ? "TriGram" : "BiGram", false);
        int start = (int)Get(ngram, "startIndex"), end = (int)Get(ngram, "endIndex");
        string[] list = selection == "TriGramSelection" ? ngram.WordTrigramList : ngram.WordBigramList;
        ngram.selectedLetters = list.Skip(start).Take(end - start).Select(e => e[1].ToString()).ToList();
        ngram.selectedCombinations.Clear();
        InGameController.Instance.GeneratePossibleSelections();
        ngram.StartCoroutine((IEnumerator)Call(ngram, selection, selection == "BiGramSelection" ? new object[] { false } : new object[0]));
        Harness.Do("wait 0.5");
        Assert.Equal(list[end][1].ToString(), ngram.CurrentSelectedLetter);
    }

    // When no candidate tile has a revealed neighbour, the n-gram pick drops them all and takes a letter from the
    // frequency list instead of keeping the last one.
    [Fact]
    public void NGramPickWithNoRevealedNeighbourFallsBackToTheFrequencyList()
    {
        Round();
        InGameController.Instance.gameWord = Word("K___");
        InGameController.Instance.notSelected = new List<int> { 2, 3 };
        NGram.instance.CurrentSelectedLetter = "?";
        NGram.instance.StartCoroutine(NGram.instance.NGramIndexSelection());
        Harness.Do("wait 0.5");
        Assert.Empty(InGameController.Instance.notSelected);
        Assert.Contains(NGram.instance.CurrentSelectedLetter, NGram.instance.WordProbabilityList);
    }

    // The fifth repeat of an n-gram pick (here a vowel it cannot pay for) takes a letter of the word, with no fresh
    // bigram guess (K_ would give T).
    [Fact]
    public void FifthRepeatedNGramPickTakesACorrectLetter()
    {
        Round();
        InGameController.Instance.gameWord = Word("K_");
        InGameController.Instance.correctWord = Word("_A");
        InGameController.Instance.GeneratePossibleSelections();
        AIPlayer.Instance.aiData.Gold = 0;
        AIPlayer.Instance.repackingCount = 4;
        NGram.instance.CurrentSelectedLetter = "O";
        AIPlayer.Instance.StartCoroutine((IEnumerator)Call(AIPlayer.Instance, "Execute", AIAction.Ngram));
        Harness.Do("wait 0.5");
        Assert.Equal("A", NGram.instance.CurrentSelectedLetter);
    }

    // ProcessGold floors the new balance at 0: coins in regular mode; in event mode the IQ, the overall IQ moving by the
    // floored change.
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void ProcessGoldFloorsTheBalanceAtZero(int gameType)
    {
        Round();
        Inventory.Instance.SavedGold = 100;
        Inventory.Instance.SavedIQ = 100;
        Inventory.Instance.SavedOverallIQ = 1000;
        RevampedGameManager.Instance().inGameCurrency = 100;
        RevampedGameManager.currencyGained = 100;
        Category.gameType = gameType;
        Call(typeof(RevampedShowAlphabets), "ProcessGold", "BuyVowel");
        Category.gameType = 0;
        Assert.Equal(0, RevampedGameManager.Instance().inGameCurrency);
        Assert.Equal(0, RevampedGameManager.currencyGained);
        Assert.Equal(gameType == 0 ? 0 : 100, Inventory.Instance.SavedGold);
        Assert.Equal(gameType == 0 ? 100 : 0, Inventory.Instance.SavedIQ);
        Assert.Equal(gameType == 0 ? 1000 : 900, Inventory.Instance.SavedOverallIQ);
    }

    // The ultimate shield is active for 24 hours after its purchase time, by the server's clock.
    [Theory]
    [InlineData(23.9, true)]
    [InlineData(24.1, false)]
    public void UltimateShieldLasts24Hours(double hoursAgo, bool active)
    {
        Harness.Start("mainmenu");
        PlayerManager.Instance.playerData.UltimateShieldPurchasedTime = PlayfabManager.GetTime().AddHours(-hoursAgo).ToString();
        Assert.Equal(active, (bool)PlayerManager.Instance.playerData.UltimateShieldActivated);
    }

    // The pointer reads a segment when the wheel has stopped after a spin; its code goes to AfterTurn.
    static void Read(string part)
    {
        RevampedPointer.spinning = false;
        RevampedPointer.hasRead = false;
        RevampedPointer.firstSpin = false;
        Call(RevampedPointer.Instance, "OnTriggerStay2D", Player.FindAny(part).GetComponent<Collider2D>());
    }

    // Which segment gives which code (1 bankrupt, 2 minus, 4 jackpot, 6 bonus shield, 7 minigame) or prize.
    [Fact]
    public void WheelSegmentsGiveTheirCodesAndPrizes()
    {
        Round();
        int[] bronze = { 1, 2500, 700, 500, 2, 900, 700, 600, 800, 250, 2, 750, 500, 600, 800, 700, 2, 650, 900, 850, 500, 650, 100, 4 };
        Dictionary<string, int> minus = new Dictionary<string, int> { { "part11", 650 }, { "part17", 800 } };
        for (int i = 0; i < 24; i++)
        {
            string part = i == 11 ? "part12a" : "part" + (i + 1).ToString("00");
            Read(part);
            Assert.True(bronze[i] == RevampedPointer.score, part + " gave " + RevampedPointer.score);
            if (minus.ContainsKey(part))
            {
                Assert.Equal(minus[part], (int)Get(RevampedPointer.Instance, "minusScore"));
            }
        }
        Category.category = "Crystal";   // the fourth category: prizes times 4, part08 a bonus shield
        Read("part02");
        Assert.Equal(10000, RevampedPointer.score);
        Read("part08");
        Assert.Equal(6, RevampedPointer.score);
        Category.gameType = 1;           // event mode: part07 and part23 open a minigame
        Read("part07");
        Assert.Equal(7, RevampedPointer.score);
        Read("part23");
        Assert.Equal(7, RevampedPointer.score);
        Category.gameType = 0;
    }

    static string OpenKeys()
    {
        return string.Concat(RevampedShowAlphabets.consonants.Concat(RevampedShowAlphabets.vowels).OrderBy(k => k)
            .Where(k => Player.FindAny(k.ToUpper() + " Button").GetComponent<Button>().interactable));
    }

    // A bonus shield segment (fourth category on): no prize, the round's bonus shield set, the unused consonants open.
    [Fact]
    public void BonusShieldSegmentOpensTheUnusedConsonants()
    {
        Round();
        Category.category = "Crystal";
        Read("part08");
        RevampedPointer.Instance.HasReadAndAfterTurn();
        Assert.Equal(0, RevampedGameUI.currentPrize);
        Assert.True(RevampedGameManager.Instance().bonusShield);
        string unused = string.Concat(RevampedShowAlphabets.consonants.OrderBy(k => k).Where(k => !RevampedShowAlphabets.used.Contains(k.ToUpper())));
        Assert.Equal(unused, OpenKeys());
    }

    // A minus segment takes its amount, each balance floored at 0, and passes the turn.
    [Fact]
    public void MinusSegmentFloorsBalancesAndPassesTheTurn()
    {
        Round();
        Inventory.Instance.SavedGold = 150;
        RevampedGameManager.Instance().inGameCurrency = 150;
        RevampedGameManager.currencyGained = 150;
        Read("part05");
        RevampedPointer.Instance.HasReadAndAfterTurn();
        Assert.Equal(0, Inventory.Instance.SavedGold);
        Assert.Equal(0, RevampedGameManager.Instance().inGameCurrency);
        Assert.Equal(0, RevampedGameManager.currencyGained);
        Assert.False(InGameController.Instance.playerTurn);
        Assert.Contains("terlepas giliran", RevampedGameManager.Instance().messageText.text);
    }

    // Bankrupt under the ultimate shield: nothing is lost, no shield dialog, the turn passes.
    [Fact]
    public void BankruptUnderTheUltimateShieldLosesNothing()
    {
        Round();
        PlayerManager.Instance.playerData.UltimateShieldPurchasedTime = PlayfabManager.GetTime().ToString();
        Inventory.Instance.SavedGold = 1000;
        Read("part01");
        RevampedPointer.Instance.HasReadAndAfterTurn();
        Assert.Equal(1000, Inventory.Instance.SavedGold);
        Assert.False(RevampedGameManager.Instance().buyShieldDialog.activeSelf);
        Assert.False(InGameController.Instance.playerTurn);
        Assert.StartsWith("Muflis!", RevampedGameManager.Instance().messageText.text);
    }
}
