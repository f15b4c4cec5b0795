// Drives the example's scenes through the player in process, as a person would at the typed commands.
using System.IO;
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    // A fresh run: engine, server and device state cleared, the scenes registered, started in scene (after
    // LoadingScene's managers; a scene past the log-in starts logged in as a guest) with the random seed set.
    public static void Start(string scene = null, int seed = 1)
    {
        Player.Reset();
        PlayFabServer.Reset();
        FB.LogOut();
        LocalNotification.Scheduled.Clear();
        Player.Out = new StringWriter();
        Scenes.RegisterAll();
        Random.InitState(seed);
        Scenes.Start(scene);
    }

    // A round of GameplayScene as the menu starts it (Bronze, or the event's Malaysia), after the statics that leaving
    // the last round clears; runs until the first turn is decided.
    public static void Round(int seed, bool eventMode = false)
    {
        ClearRound();
        Category.category = eventMode ? "Malaysia" : "Bronze";
        Category.gameType = eventMode ? 1 : 0;
        Start("GameplayScene", seed);
        Do("wait 3");
    }

    // The round's statics as leaving a round (NavigationManager.Reset) leaves them.
    public static void ClearRound()
    {
        RevampedCreateTiles.word_to_solve = string.Empty;
        RevampedCreateTiles.spawnedBlock.Clear();
        RevampedCreateTiles.wordLength = 0;
        RevampedShowAlphabets.ResetVariable();
        RevampedPointer.ResetVariable();
        RevampedGameUI.ResetSolving();
        RevampedGameUI.ResetVariable();
        RevampedSolve.ResetVariable();
        RevampedMoveBox.currentBox = 0;
        MessageBar.SwitchText(false);
    }

    // A user data value that the game saved on the server (the anti-cheat prefs' raw form, which is the value's text).
    public static string Saved(string key)
    {
        return PlayFabServer.Current.GetData(key);
    }

    // A statistic saved on the server.
    public static int Stat(string name)
    {
        return PlayFabServer.Current.Statistics[name];
    }

    // One typed command; returns what it printed.
    public static string Do(string line)
    {
        return Player.Execute(line);
    }

    // What the screen shows now (the `show` command).
    public static string Shown()
    {
        return Player.Execute("show");
    }

    // What was printed since the run started (Debug.Log and the stand-ins' lines included).
    public static string Log()
    {
        return Player.Out.ToString();
    }
}
