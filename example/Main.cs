// The example host: registers the scene builders in build order and the PopUp prefab, then starts the player in
// LoadingScene (or, once LoadingScene's managers are up, in the scene named on the command line) and reads commands.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
    public static void RegisterAll()
    {
        Player.RegisterScene("LoadingScene", LoadingScene.Create);
        Player.RegisterScene("mainmenu", MainMenuScene.Create);
        Player.RegisterScene("GameModeScene", GameModeScene.Create);
        Player.RegisterScene("GameplayScene", GameplayScene.Create);
        Player.RegisterScene("EventScene", EventScene.Create);
        Player.RegisterPrefab("Prefab/PopUp", PopUpPrefab.Create);
    }

    // Loads LoadingScene; with a scene named, runs until LoadingScene has gone on to mainmenu, logs in as a guest
    // there when the scene is past the log-in and runs until the log-in has gone on, and loads that scene.
    public static void Start(string scene = null)
    {
        Player.Load("LoadingScene");
        if (string.IsNullOrEmpty(scene) || scene == "LoadingScene")
        {
            return;
        }
        RunWhileIn("LoadingScene");
        if (scene != "mainmenu")
        {
            PlayerManager.Instance.playFab.LoginWithGuest();
            RunWhileIn("mainmenu");
        }
        if (SceneManager.GetActiveScene().name != scene)
        {
            Player.Load(scene);
        }
    }

    static void RunWhileIn(string scene)
    {
        for (int i = 0; i < 1000 && SceneManager.GetActiveScene().name == scene; i++)
        {
            Player.Frame();
        }
    }
}

public static class Program
{
    static void Main(string[] args)
    {
        Scenes.RegisterAll();
        Scenes.Start(args.Length > 0 ? args[0] : null);
        Player.Run(Console.In);
    }
}
