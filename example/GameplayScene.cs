// The GameplayScene (build index 3) as the editor holds it: the board (names, coins, shields, message bar, category,
// difficulty and stars, turn timer), the main wheel with its 24 segments and pointer, the 4 x 10 tile board and its
// tile prefabs, the choice buttons and the keypad (slid by their animator and by MoveBox), the opponent (AIManager,
// AIPlayer, NGram), the bankrupt shield dialog, the double-up dialog, the win and lose panels, the minigames, the
// sound settings and the store's Purchaser for the shield product.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameplayScene
{
    static readonly string[] Letters = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
    static readonly string[] Minigames = { "Dart", "Duck", "Fish", "Striker", "Skeeball" };
    static readonly string[] MinigameTitles = { "Baling Dart", "Tembak Itik", "Pancing Ikan", "Tukul Kekuatan", "Bola Golek" };

    public static void Create()
    {
        if (string.IsNullOrEmpty(Category.category))
        {
            // Started here without the menu: the first category, as the menu would have set it.
            Category.category = "Bronze";
        }
        GameObject canvas = Build.Go(null, "Canvas");
        Build.Image(canvas, "Background");

        GameObject managers = Build.Go(null, "GameManager");
        RevampedGameManager gm = managers.AddComponent<RevampedGameManager>();
        RevampedGameUI ui = managers.AddComponent<RevampedGameUI>();
        Timer timer = managers.AddComponent<Timer>();
        InGameController game = Build.Add<InGameController>(null, "InGameController");
        Build.Add<AIManager>(null, "AIManager");
        Build.Add<AIPlayer>(null, "AIPlayer");
        Build.Add<NGram>(null, "NGram");
        RevampedShowAlphabets alphabets = Build.Add<RevampedShowAlphabets>(null, "Alphabets");
        RevampedSolve solve = Build.Add<RevampedSolve>(null, "Solve");
        GameObject boxes = Build.Go(null, "MoveBox");
        boxes.AddComponent<RevampedMoveBox>();
        boxes.AddComponent<MoveBox>();
        NavigationManager nav = Build.Add<NavigationManager>(null, "NavigationManager");
        MinigamesManager minigames = Build.Add<MinigamesManager>(null, "MinigamesManager");

        // The board: the side on turn, both scores, the message bar, category, difficulty and the timer.
        gm.avatarImage = Build.Image(canvas, "AvatarImage");
        gm.playerNameText = Build.Text(canvas, "PlayerNameText");
        gm.goldTxt = Build.Text(canvas, "GoldText");
        gm.shieldImg = Build.Image(canvas, "ShieldImage");
        gm.shieldTxt = Build.Text(canvas, "ShieldText");
        gm.playerScoreTexts = new Text[] { Build.Text(canvas, "PlayerScoreText"), Build.Text(canvas, "EnemyScoreText") };
        game.AIShieldText = Build.Text(canvas, "EnemyShieldText", "0");
        gm.messageText = Build.Text(canvas, "MessageText");
        gm.messageText.gameObject.AddComponent<MessageBar>();
        gm.categoryText = Build.Text(canvas, "CategoryText");
        gm.difficultyText = Build.Text(canvas, "DifficultyText", "", false);
        gm.starPanel = Build.Go(canvas, "StarPanel", false);
        for (int i = 0; i < 5; i++)
        {
            Build.Image(gm.starPanel, "Star" + (i + 1), Build.Sprite("FullStar"));
        }
        gm.emptyStar = Build.Sprite("EmptyStar");
        timer.timerImage = Build.Image(canvas, "TimerImage");
        timer.timerText = Build.Text(timer.timerImage.gameObject, "TimerText");
        Build.Button(canvas, "BackButton", () => nav.Back("Gameplay"));

        RevampedPointer pointer = BuildWheel(canvas);

        // The 4 x 10 board; its tiles are prefabs: a letter tile hides its letter until it reaches RevealTile, while a
        // letter typed into it shows.
        RevampedCreateTiles board = Build.Add<RevampedCreateTiles>(canvas, "TilesPanel");
        board.letterTile = Prefab("Prefab/LetterTile", () =>
        {
            GameObject tile = Build.Image(null, "LetterTile").gameObject;
            Build.Text(tile, "SolveText");
            Build.Animator(tile, new RuntimeAnimatorController("LetterTile", "Enter").State("Enter", 0f, "Idle")
                .Trigger("Reveal", "Reveal", "Idle").State("Reveal", 0.5f, "RevealTile").State("RevealTile", 0.1f, "RevealTile")
                .Change("Idle", go => Letter(go, false)).Change("RevealTile", go => Letter(go, true)));
            return tile;
        });
        board.blankTile = Prefab("Prefab/BlankTile", () => Build.Image(null, "BlankTile").gameObject);

        // The choice buttons and the keypad; both stay active (found by name), the animator slides them.
        GameObject buttons = Build.Go(canvas, "ButtonsPanel");
        Build.Animator(buttons, new RuntimeAnimatorController("Buttons", "Choice")
            .Trigger("ShowKeyboard", "Keyboard").Trigger("HideKeyboard", "Choice").State("Keyboard"));
        GameObject choice = Build.Go(Build.Go(buttons, "ChoicePanel"), "Choice");
        Build.Button(choice, "SpinButton", ui.SpinButton, "Putar").interactable = false;
        Build.Button(choice, "VowelButton", ui.VowelButton, "Vokal").interactable = false;
        Build.Button(choice, "SolveButton", ui.SolveButton, "Selesaikan").interactable = false;
        GameObject keypad = Build.Go(Build.Go(buttons, "KeypadPanel"), "KeyPad");
        foreach (string letter in Letters)
        {
            Button key = Build.Button(keypad, letter + " Button");
            GameObject keyObject = key.gameObject;
            key.onClick.AddPersistentListener(() => alphabets.GuessLetter(keyObject));
            key.interactable = false;
        }
        Build.Button(keypad, "BackspaceButton", ui.BackspaceButton, "<").interactable = false;
        Build.Button(keypad, "EnterButton", solve.Enter, "Masuk");

        // Bankrupt: spend or buy a shield, a rewarded ad, or lose half.
        GameObject shield = Build.Panel(canvas, "BuyShieldDialog", false);
        gm.buyShieldDialog = shield;
        Build.Text(shield, "MessageText", "Muflis! Guna perisai untuk selamatkan koin anda?");
        Build.Button(shield, "ShieldButton", pointer.CheckShield, "Guna Perisai");
        Button adButton = Build.Button(shield, "AdButton", () => AdManager.Instance.ShowRewardedAd("Bankrupt"), "TONTON IKLAN");
        Build.Button(shield, "NoButton", () => pointer.Bankrupt("No"), "Tidak");

        GameObject doubleUp = Build.Panel(canvas, "DoubleUpDialog", false);
        gm.doubleUpDialog = doubleUp;
        Build.Text(doubleUp, "MessageText", "Tonton iklan untuk gandakan kemenangan anda!");
        Build.Button(doubleUp, "DoubleUpAdButton", () => AdManager.Instance.ShowRewardedAd("DoubleUpQuota"), "Gandakan");
        Build.Button(doubleUp, "NoButton", gm.SetWin, "Tidak");

        gm.winPanel = Build.Panel(canvas, "WinPanel", false);
        Build.Text(gm.winPanel, "TitleText", "Tahniah!");
        gm.winAmountText = Build.Text(gm.winPanel, "WinAmountText");
        GameObject confetti = Build.Go(gm.winPanel, "Confetti");
        confetti.AddComponent<ParticleSystem>();
        confetti.AddComponent<Renderer>();
        confetti.AddComponent<particleLayer>();
        gm.losePanel = Build.Panel(canvas, "LosePanel", false);
        Build.Text(gm.losePanel, "TitleText", "Cuba lagi!");
        gm.loseAmountText = Build.Text(gm.losePanel, "LoseAmountText");
        foreach (GameObject end in new[] { gm.winPanel, gm.losePanel })
        {
            Build.Button(end, "NewRoundButton", nav.NewRound, "Main Lagi");
            Build.Button(end, "HomeButton", () => nav.Back("Gameplay"), "Menu");
        }

        BuildMinigames(canvas, minigames);

        // Sound settings (NavigationManager shows their state on start).
        GameObject settings = Build.Panel(canvas, "SettingsPanel", false);
        Build.Button(canvas, "SettingsButton", () => settings.SetActive(true));
        Build.SoundToggles(settings, nav);
        Build.Button(settings, "CloseButton", () => settings.SetActive(false), "X");

        // The store's Purchaser, for the shield product the shield dialog buys when none is left.
        Purchaser purchaser = Build.Store(Build.Go(null, "Store"), false);

        pointer.purchaser = purchaser;
        pointer.adButton = adButton.gameObject;
    }

    // The main wheel: its animator runs the spin and hands the result back; the body turns under the pointer above it.
    static RevampedPointer BuildWheel(GameObject canvas)
    {
        GameObject wheelPanel = Build.Go(canvas, "Wheel");
        RevampedWheel wheel = wheelPanel.AddComponent<RevampedWheel>();
        Build.Animator(wheelPanel, new RuntimeAnimatorController("Wheel", "Idle")
            .Trigger("Move", "Move", "Idle").State("Move").Event("Move", "SpinTheWheel", null, 0.5f)
            .Trigger("Back", "MoveBack", "Move").State("MoveBack", 1f, "Idle")
            .Event("MoveBack", "CheckAnimState").Event("MoveBack", "SetWheelToIdle", null, 1f)
            .Trigger("Jackpot", "Jackpot", "Move").State("Jackpot", 2f, "Idle")
            .Event("Jackpot", "ResetJackpot", null, 2f).Event("Jackpot", "SetWheelToIdle", null, 2f)
            .Trigger("Bankrupt", "Bankrupt", "Move").State("Bankrupt", 2f, "Idle").Event("Bankrupt", "SetWheelToIdle", null, 2f));
        wheel.wheel = Build.Image(wheelPanel, "WheelImage").gameObject;
        Rigidbody2D body = wheel.wheel.AddComponent<Rigidbody2D>();
        body.inertia = 4000f;
        body.angularDrag = 1.5f;
        for (int i = 0; i < 24; i++)
        {
            Collider2D segment = Build.Go(wheel.wheel, i == 11 ? "part12a" : "part" + (i + 1).ToString("00")).AddComponent<Collider2D>();
            segment.arcFrom = i * 15f;
            segment.arcTo = i * 15f + 15f;
        }
        GameObject pointerObject = Build.Image(wheelPanel, "Pointer").gameObject;
        Collider2D trigger = pointerObject.AddComponent<Collider2D>();
        trigger.isTrigger = true;
        trigger.pointerAngle = 90f;
        wheel.pointer = pointerObject.AddComponent<RevampedPointer>();
        wheel.pointer.wheel = wheel;
        return wheel.pointer;
    }

    // Five minigames, one opened at random; the tap stops the timing slider and the minigame's clip plays.
    static void BuildMinigames(GameObject canvas, MinigamesManager minigames)
    {
        minigames.minigamesPanel = Build.Panel(canvas, "MinigamesPanel", false);
        minigames.minigames = new GameObject[Minigames.Length];
        GameObject[] anims = new GameObject[Minigames.Length];
        for (int i = 0; i < Minigames.Length; i++)
        {
            GameObject game = Build.Go(minigames.minigamesPanel, Minigames[i] + "Game", false);
            minigames.minigames[i] = game;
            Build.Text(game, "TitleText", MinigameTitles[i]);
            GameObject anim = anims[i] = Build.Image(game, Minigames[i] + "Anim").gameObject;
            anim.AddComponent<MinigamesAnimationState>();
            RuntimeAnimatorController clips = new RuntimeAnimatorController(Minigames[i], "Idle").Event("Idle", "ChangeState", 0);
            if (i == 3)
            {
                clips.Trigger("HitHammer", "HitHammer").State("HitHammer", 1f).Event("HitHammer", "ChangeState", 1, 1f);
                Highstriker striker = game.AddComponent<Highstriker>();
                striker.strikerSlider = Build.Slider(game, "StrikerSlider", 0f, 1000f);
                striker.highAnim = Build.Animator(anim, clips);
                continue;
            }
            for (int hit = 0; hit < 2; hit++)
            {
                clips.Trigger("Animation" + hit, "Animation" + hit).State("Animation" + hit, 1.5f).Event("Animation" + hit, "ChangeState", 1, 1.5f);
            }
            Build.Animator(anim, clips);
        }
        minigames.dartAnim = anims[0];
        minigames.duckAnim = anims[1];
        minigames.fishAnim = anims[2];
        minigames.ballAnim = anims[4];

        minigames.minigamesUI = Build.Panel(canvas, "MinigamesUIPanel", false);
        minigames.timingSlider = Build.Slider(minigames.minigamesUI, "TimingSlider", -25f, 25f, -25f);
        minigames.tapButton = Build.Button(minigames.minigamesUI, "TapButton", minigames.StopSliding, "Tekan!");
        minigames.pointRecieve = Build.Go(minigames.minigamesUI, "PointReceived", false);
        minigames.pointReceivedText = Build.Text(minigames.pointRecieve, "PointReceivedText");
    }

    // A prefab asset under a Resources path (built once a run), as the inspector's prefab reference.
    static GameObject Prefab(string path, Func<GameObject> build)
    {
        if (Resources.Load<GameObject>(path) == null)
        {
            Player.RegisterPrefab(path, build);
        }
        return Resources.Load<GameObject>(path);
    }

    // The tile clip: Idle hides the letter that the board wrote; RevealTile (held, re-entered as a looping clip) shows
    // the tile's own letter, that of its "X Tile" tag, since the game empties the "SolveText" of every tile after each spin.
    static void Letter(GameObject tile, bool shown)
    {
        tile.GetComponentInChildren<Text>().text = shown ? tile.tag.Substring(0, 1) : "";
    }
}
