/*
 * Drives menu and scene navigation across the main menu, game mode, event and gameplay scenes: it
 * swaps panels, loads scenes, unlocks word categories and buys shields with saved gold, toggles
 * sound and triggers ads. activeUI tracks which game mode panel is showing, and Back reads it to
 * choose between returning to the mode panel and showing the exit dialog. chosenCategory is set by
 * SelectCategory or by the random offer in SelectMenu, and PurchaseCategory spends gold on
 * whatever was stored last. Buying shields takes two PurchaseShield calls, with the
 * ChangeShieldAmount overloads adjusting shieldAmount in between. Gold, shield and ticket changes
 * are pushed through PlayerManager's playFab, with callbacks that show connected or disconnected
 * popups.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class NavigationManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; Start only touches gameModeUI, tutorialPanel, createProfilePanel
    /// and scrollRectController when the active scene is GameModeScene.
    /// </summary>
    [SerializeField] public GameObject gameModeUI, exitUI, notificationUI, tutorialPanel, fbInviteSuccess, fbFailPanel, dcPanel, screenshotPanel, createProfilePanel;
    [SerializeField] public ScrollRectController scrollRectController;
    [SerializeField] public Text fbInviteText, messageTxt;
    [SerializeField] public InputField shareMsg;
    [SerializeField] public Image screenshot, backButton;
    [SerializeField] public Sprite backSprite, exitSprite;
    /// <summary>
    /// True when the store was opened straight from CoinButton, false when it was opened through
    /// the settings panel; the BackButton case in OpenPanels reads it to decide whether closing the
    /// store reopens settings.
    /// </summary>
    [HideInInspector] public bool enterFromUI = false;

    [HeaderAttribute("Game Mode: Game Tips")]
    [SerializeField] public Text tipsText;

    [HeaderAttribute("Setting")]
    [SerializeField] public GameObject clickedBoxImage, soundPanel, settingsPanel, leaderboardPanel, profilePanel, storePanel;
    /// <summary>
    /// Element 0 is the BGM toggle and element 1 the SFX toggle; each soundSprites array is indexed
    /// by the stored 0 or 1 preference, so it needs at least two sprites.
    /// </summary>
    [SerializeField] public SoundUI[] soundsUI;

    [System.Serializable]
    public struct SoundUI
    {
        public Image soundImage;
        public Sprite[] soundSprites;
    }

    [HeaderAttribute("Purchasing Shields")]
    [SerializeField] public GameObject shieldMenu;
    [SerializeField] public InputField shieldInputField;
    [SerializeField] public Button buyShieldYesBtn;
    [SerializeField] public Text priceText;
    /// <summary>
    /// Gold cost of one shield; every total is shieldPrice times shieldAmount.
    /// </summary>
    [SerializeField] public int shieldPrice;

    [SerializeField] public WordCategory[] wordCategories;

    [System.Serializable]
    public struct WordCategory
    {
        public string name;
        public int unlocked;
        public int purchaseCost;
    }

    /// <summary>
    /// Quantity pending in the shield menu: set to 1 when the menu opens, changed by both
    /// ChangeShieldAmount overloads, and spent by the second PurchaseShield call.
    /// </summary>
    private int shieldAmount;
    /// <summary>
    /// Back compares this with gameModeUI to decide whether to step back to the mode panel or show
    /// exitUI.
    /// </summary>
    private GameObject activeUI; //keep track of current UI that is displayed

    /// <summary>
    /// PurchaseCategory reads this, so it must be called after SelectCategory or SelectMenu has
    /// stored a category.
    /// </summary>
    private CategoryData chosenCategory;

    private void Awake()
    {
        // Set in Awake so that the mode selection panel is already the current panel before Start
        // or any button handler runs.
        activeUI = gameModeUI;
    }

    // Use this for initialization
    void Start()
    {
        //if not main menu, update the sprite to prepare for next scene
        if (SceneManager.GetActiveScene().name != "mainmenu")
        {
            // Refreshes the toggle icons from the stored BGM and SFX values so they match the
            // saved preferences.
            UpdateSoundSprites();
        }
        //else if in mainmenu and disconnected after logging in
        else if (SceneManager.GetActiveScene().name == "mainmenu" && SceneController.Instance.lostConnection)
        {
            // The popup is shown once and the flag is cleared straight away, so reloading the main
            // menu does not show it again.
            PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Tiada Internet!", "Sila menyemak bekalan internet anda untuk teruskan permainan ini.");
            SceneController.Instance.lostConnection = false;
        }

        if (SceneManager.GetActiveScene().name == "GameModeScene")
        {
            GenerateTip();

            //new player tutorial
            if (PlayerManager.Instance.playerData.NewlyCreatedAccount == 1)
                createProfilePanel.SetActive(true); //createProfilePanel
            if (PlayerManager.Instance.playerData.NewToEventMode == NewToEvent.TRUE)
                tutorialPanel.SetActive(true);

            //disable event button in gamemode if logged in as guest
            if (StorageManager.GetLoginType() == 1)
            {
                // For login type 1 the event button is greyed out by copying its disabled colour
                // into the normal and highlighted colours, while it stays interactable so that
                // clicks still arrive.
                Button bttn = gameModeUI.transform.Find("AcaraInstimewaButton").GetComponent<Button>();
                ColorBlock colors = bttn.colors;
                colors.normalColor = bttn.colors.disabledColor;
                colors.highlightedColor = bttn.colors.disabledColor;
                bttn.colors = colors;

                // RemoveAllListeners clears only listeners added at runtime, so each
                // Inspector-assigned persistent listener is also switched off by index; without
                // this, the original event action would still fire.
                bttn.onClick.RemoveAllListeners();
                for (int i = 0; i < bttn.onClick.GetPersistentEventCount(); i++)
                {
                    bttn.onClick.SetPersistentListenerState(i, UnityEventCallState.Off);
                }

                // The only remaining click action is a confirmation popup whose confirm action
                // loads the scene at build index 1.
                bttn.onClick.AddListener(delegate { PopUpManager.Instance.OpenPopUp(PopUp.CONFIRMATION, string.Empty, "Log masuk untuk menyertai karnival ini.", new System.Action(()=> SceneManager.LoadScene(1)), null); });
            }

            scrollRectController.InitButtonPositions();
        }
    }

    /// <summary>
    /// Looks up the category whose Name equals the clicked button's GameObject name (the first
    /// match wins). If it is unlocked, it stores the name in Category.category and loads
    /// GameplayScene asynchronously behind a loading popup. Otherwise it opens notificationUI with
    /// either the unlock panel (child 1) or the insufficient-gold panel (child 2). For example,
    /// with 500 gold and a cost of 1000, child 2 is shown with the text starting "1,000".
    /// </summary>
    public void SelectCategory(Button bttn)
    {
        string _categoryName = bttn.name; //set name of category selected

        //add total coins collected/owned by player
        int playerGold = 0;

        //check for the category with the same name and set chosenCategory
        for (int i = 0; i < PlayerManager.Instance.playerData.CategoryList.categories.Count; i++)
        {
            if (_categoryName == PlayerManager.Instance.playerData.CategoryList.categories[i].Name)
            {
                chosenCategory = PlayerManager.Instance.playerData.CategoryList.categories[i];
                break;
            }
        }

        // Gold is cast to int before it is compared with the integer PurchaseCost.
        playerGold = (int)Inventory.Instance.SavedGold;

        //if player has unlocked category, start game
        if (chosenCategory.Unlocked == 1)
        {
            Category.category = chosenCategory.Name;

            //load game scene
            PopUpManager.Instance.OpenPopUp(PopUp.LOADING, null, null);
            SceneManager.LoadSceneAsync("GameplayScene");
        }

        //else if category not unlocked, activate popup to unlock with coins 
        else
        {
            notificationUI.SetActive(true);

            // The comparison is inclusive, so gold exactly equal to the cost is enough to offer
            // the unlock.
            if (playerGold >= chosenCategory.PurchaseCost)
            {
                notificationUI.transform.GetChild(1).gameObject.SetActive(true);
                notificationUI.transform.GetChild(2).gameObject.SetActive(false);
                notificationUI.transform.Find("UnlockCategoryPanel/TitleText").GetComponent<Text>().text = "Akses Kategori " + chosenCategory.Name;
                // The "n0" format gives group separators and no decimals, for example 1500 becomes
                // "1,500" in cultures that use a comma.
                notificationUI.transform.Find("UnlockCategoryPanel/CoinPanel/CoinsText").GetComponent<Text>().text = chosenCategory.PurchaseCost.ToString("n0");
            }
            else
            {
                notificationUI.transform.GetChild(1).gameObject.SetActive(false);
                notificationUI.transform.GetChild(2).gameObject.SetActive(true);
                notificationUI.transform.Find("InsufficientMoneyPanel/MessagePanel/MessageText").GetComponent<Text>().text = chosenCategory.PurchaseCost.ToString("n0") + " koin diperlukan untuk akses kategori ini!";
            }
        }
    }

    /// <summary>
    /// Does not check gold again; it relies on SelectCategory or SelectMenu showing the unlock
    /// panel only when gold is at least the cost. The local total is reduced first, so the new gold
    /// value passed to UpdatePlayerCategories already includes the deduction.
    /// </summary>
    public
    void PurchaseCategory()
    {
        //deduce purchase cost from player's gold
        Inventory.Instance.SavedGold -= chosenCategory.PurchaseCost;

        //play purchasing sfx
        SoundManager.instance.PlaySFX("Purchase");

        //update player's unlocked category data
        PlayerManager.Instance.playFab.UpdatePlayerCategories(chosenCategory.Name, 1, (int)Inventory.Instance.SavedGold);

        scrollRectController.InitButtonPositions();
    }

    /// <summary>
    /// Shows the chosen mode panel in place of gameModeUI and switches the back button to the back
    /// sprite. It may also show an interstitial ad and offer to unlock a random category.
    /// </summary>
    public void SelectMenu(GameObject newUI)
    {
        //add total coins collected/owned by player
        int playerGold = 0;
        playerGold = (int)Inventory.Instance.SavedGold;

        // Range with int arguments excludes the maximum, so the value is 1, 2 or 3 and the ad
        // appears on about one call in three.
        int randomAdValue = UnityEngine.Random.Range(1, 4);
        if (randomAdValue == 3)
        {
            AdManager.Instance.ShowInterstitial();
        }

        newUI.SetActive(true);
        gameModeUI.SetActive(false);
        activeUI = newUI; //update currently available options to the selected mode's options

        backButton.sprite = backSprite;

        //get a random category from the players list
        int _tempRandomCategoryValue = UnityEngine.Random.Range(0, PlayerManager.Instance.playerData.CategoryList.categories.Count);
        Debug.Log(_tempRandomCategoryValue);
        //if the category has not yet been unlocked and gold is sufficient, launch pop up to unlock category
        if ((PlayerManager.Instance.playerData.CategoryList.categories[_tempRandomCategoryValue].Unlocked == 0) && (playerGold >= PlayerManager.Instance.playerData.CategoryList.categories[_tempRandomCategoryValue].PurchaseCost))
        {
            //set chosencategory data for use by purchase category function
            chosenCategory = PlayerManager.Instance.playerData.CategoryList.categories[_tempRandomCategoryValue];

            //populate notificationUI to ask for category purchase
            notificationUI.SetActive(true);
            notificationUI.transform.GetChild(1).gameObject.SetActive(true);
            notificationUI.transform.GetChild(2).gameObject.SetActive(false);
            notificationUI.transform.Find("UnlockCategoryPanel/TitleText").GetComponent<Text>().text = "Akses Kategori " + chosenCategory.Name;
            notificationUI.transform.Find("UnlockCategoryPanel/CoinPanel/CoinsText").GetComponent<Text>().text = chosenCategory.PurchaseCost.ToString("n0");
        }
    }

    /// <summary>
    /// The button's argument selects the behaviour. "Gamemode" steps back from a mode panel or
    /// shows the exit dialog. "Event" resets to regular mode and loads GameModeScene. "Gameplay"
    /// leaves a round and settles gold or returns to the event.
    /// </summary>
    public void Back(string scene)
    {
        if (scene == "Gamemode")
        {
            //if activeUI is a mode options, return to 3 different yellow buttons UI
            if (activeUI != gameModeUI)
            {
                activeUI.SetActive(false);
                gameModeUI.SetActive(true);
                activeUI = gameModeUI;
                backButton.sprite = exitSprite;
                // The banner is shown again whenever the player returns to the mode selection
                // panel.
                AdManager.Instance.ShowBanner();
            }

            //else if activeUI is 3 yellow buttons UI, display exitUI
            else
            {
                exitUI.SetActive(true);
                // Opening the exit dialog also gives RateUs its chance to prompt.
                RateUs();
            }
        }
        else if (scene == "Event")
        {
            Category.gameType = 0;
            SceneManager.LoadScene("GameModeScene");
        }
        else if (scene == "Gameplay")
        {
            // Static gameplay state is cleared before the scene changes, so the next round does
            // not inherit selections or time scale.
            Reset();
            RevampedGameManager.currencyGained = 0;
            AdManager.Instance.ShowInterstitial();

            //if regular mode
            if (Category.gameType == 0)
            {
                //if singleplayer game is still progression, update player's coins
                if (RevampedGameManager.Instance().gameInProgress)
                {
                    // In regular mode, leaving mid-game sets gold to the in-game currency minus
                    // Category.loseScore, floored at zero. For example, 300 minus 500 gives -200,
                    // which is clamped to 0, and that value is then saved with shields, IQ and the
                    // current campaign.
                    Inventory.Instance.SavedGold = RevampedGameManager.Instance().inGameCurrency - Category.loseScore;
                    if (Inventory.Instance.SavedGold < 0) Inventory.Instance.SavedGold = 0; //so coins will not go below 0 bacause of loseScore

                    PlayerManager.Instance.playFab.UpdatePlayerData((int)Inventory.Instance.SavedGold, (int)Inventory.Instance.SavedShield, (int)Inventory.Instance.SavedIQ, null, null, EventTimer.currentCampaign, () => PopUpManager.Instance.connected(), () => PopUpManager.Instance.disconnected());
                    Debug.Log("In game gold = " + RevampedGameManager.Instance().inGameCurrency);
                    Debug.Log("Inventory SavedGold = " + Inventory.Instance.SavedGold);
                    Debug.Log("Updated player score");
                }
                SceneManager.LoadScene("GameModeScene");
            }
            //if event mode
            else
            {
                //if event ongoing
                if (EventTimer.IsOngoing())
                {
                    SceneManager.LoadScene("EventScene");
                }
                //if event ended
                else
                {
                    //go back to the game modes selection scene, update selected game type
                    Category.gameType = 0;
                    SceneManager.LoadScene("GameModeScene");
                    PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Tamat", "Acara istimewa sudah tamat. Terima kasih kerana mengambil bahagian");
                }
            }
        }
    }

    /// <summary>
    /// First call, with enough gold for one shield: opens the menu with an amount of 1. Second
    /// call, while the menu is open: subtracts shieldPrice times shieldAmount, adds the shields,
    /// closes the menu and saves. The gate checks the price of one shield only, so the total relies
    /// on the ChangeShieldAmount overloads having kept it within the player's gold.
    /// </summary>
    public void PurchaseShield()
    {
        if((int)Inventory.Instance.SavedGold >= shieldPrice)
        {
            if (!shieldMenu.activeSelf)
            {
                shieldAmount = 1;
                shieldInputField.text = shieldAmount.ToString("n0");
                priceText.text = shieldPrice.ToString("n0");
                shieldMenu.SetActive(true);
                // Child 1 is the purchase panel and child 2 the insufficient-gold panel; they are
                // shown one at a time.
                shieldMenu.transform.GetChild(1).gameObject.SetActive(true);
                shieldMenu.transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                Inventory.Instance.SavedGold -= shieldPrice * shieldAmount;
                Inventory.Instance.SavedShield += shieldAmount;

                shieldMenu.SetActive(false);
                SoundManager.instance.PlaySFX("Purchase");
                GameModeManager.instance.updateInfo();

                // Saves gold, shields, IQ and tickets together with the current campaign; the
                // callbacks show the connected or disconnected popup.
                PlayerManager.Instance.playFab.UpdatePlayerData((int)Inventory.Instance.SavedGold, (int)Inventory.Instance.SavedShield, (int)Inventory.Instance.SavedIQ, null, (int)Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () => PopUpManager.Instance.connected(), () => PopUpManager.Instance.disconnected());
            }
        }
        else
        {
            shieldMenu.SetActive(true);
            shieldMenu.transform.GetChild(1).gameObject.SetActive(false);
            shieldMenu.transform.GetChild(2).gameObject.SetActive(true);
            shieldMenu.transform.Find("InsufficientMoneyPanel/MessagePanel/TitleText").GetComponent<Text>().text = "Tidak cukup koin!";
            shieldMenu.transform.Find("InsufficientMoneyPanel/MessagePanel/MessageText").GetComponent<Text>().text = "Satu perisai kos " + shieldPrice.ToString("n0") + " koin";
        }
    }

    /// <summary>
    /// Applies a step to the amount. If the result is 0 it snaps to 1; otherwise, if the total cost
    /// exceeds gold, the step is undone. For example, with a price of 100, 250 gold and an amount
    /// of 2, a step of +1 gives 3, but 300 is more than 250, so the amount returns to 2 and the
    /// price shows "200".
    /// </summary>
    public void ChangeShieldAmount(int difference)
    {
        //the amount to be added/deducted
        shieldAmount += difference;

        //if shieldAmount is 0, set it to 1
        if (shieldAmount == 0)
            shieldAmount = 1;

        //if gold is not enough, resort to previous shieldAmount involed
        else if (Inventory.Instance.SavedGold < shieldPrice * shieldAmount)
            shieldAmount -= difference;

        //update UI
        shieldInputField.text = shieldAmount.ToString("n0");
        // The price text always shows the total for the current amount, not the unit price.
        priceText.text = (shieldPrice * shieldAmount).ToString("n0");
    }

    /// <summary>
    /// Handles text typed into the input field. A value of zero disables the Yes button, and a
    /// negative value is made positive. If the total exceeds gold, the field reverts to the
    /// previous amount; otherwise the new amount is accepted. The cast to long keeps the comparison
    /// from overflowing int. For example, with a price of 100 and 1000 gold, "-5" becomes an amount
    /// of 5 with a price of "500", while "12" (1200) reverts the field. Text that is not a number
    /// sets the amount to 0, disables the button and shows "0".
    /// </summary>
    public void ChangeShieldAmount(string newAmount)
    {
        int val = 0; //return 0 if user did not input an int

        if (int.TryParse(newAmount, out val))
        {
            //if shield to depleted is 0, disable to btn
            if (val == 0)
                buyShieldYesBtn.interactable = false;
            else
                buyShieldYesBtn.interactable = true;

            //if negative values are inserted, convert them back to positive
            newAmount = Mathf.Abs(int.Parse(newAmount)).ToString();

            //if insert shieldAmount * shieldPrice is more than gold owned, set shieldAmount back to previously stated amount
            if (Inventory.Instance.SavedGold < ((long)shieldPrice * int.Parse(newAmount)))
                shieldInputField.text = shieldAmount.ToString("n0");

            else
            {
                //set the shieldAmount back to user stated amount and updateUI
                shieldAmount = int.Parse(newAmount);
                shieldInputField.text = newAmount;
                priceText.text = (shieldPrice * shieldAmount).ToString("n0");
            }
        }
        else
        {
            buyShieldYesBtn.interactable = false;
            shieldAmount = 0;
            priceText.text = "0";
        }
    }

    //toggle between on/off for sound options in the game
    public void ToggleSound(string type)
    {
        // Each flag is flipped with 1 minus the stored value, so a stored 0 or 1 swaps. BGM volume
        // is set directly to the flag (0 or 1), while SFX volume is 0.7 or 0. An unknown type
        // changes nothing but still refreshes the sprites.
        switch (type)
        {
            case "BGM":
                ObscuredPrefs.SetInt("BGM", 1 - ObscuredPrefs.GetInt("BGM"));
                SoundManager.speakerBGM.volume = ObscuredPrefs.GetInt("BGM");
                break;
            case "SFX":
                ObscuredPrefs.SetInt("SFX", 1 - ObscuredPrefs.GetInt("SFX"));
                if (ObscuredPrefs.GetInt("SFX") == 1)
                {
                    SoundManager.speakerSFX.volume = 0.7f;
                }
                else
                {
                    SoundManager.speakerSFX.volume = 0;
                }
                break;
            default:
                break;
        }

        //update sprites in ui
        UpdateSoundSprites();
    }

    /// <summary>
    /// Counts restarts for ads: when the count equals AdManager.roundCount, an interstitial is
    /// shown and the count returns to 0. In event mode one ticket is spent locally before the save
    /// request. On success the scene reloads if the event is still running; if the event has ended,
    /// the ticket is refunded and saved again, and GameModeScene is loaded. On failure the ticket
    /// is refunded locally only.
    /// </summary>
    public void NewRound() //Restart button in win/lose popup, gameplay scene
    {
        // Add the new round count
        AdManager.Instance.newRoundCount++;
        // Reset all Static variables
        Reset();
        //If the round count is equal to the round count set by admanager, that round will activate the ad
        if (AdManager.Instance.newRoundCount == AdManager.Instance.roundCount)
        {
            UnityEngine.Debug.Log("Show Ad");
            AdManager.Instance.ShowInterstitial();
            AdManager.Instance.newRoundCount = 0;
        }
        else
        {
            UnityEngine.Debug.Log(AdManager.Instance.newRoundCount + " Round");
        }

        //event mode
        if (Category.gameType != 0)
        {
            PopUpManager.Instance.OpenPopUp(PopUp.LOADING, null, null);

            Inventory.Instance.SavedTicket -= 1;
            PlayerManager.Instance.playFab.UpdatePlayerData(null, null, null, null, (int)Inventory.Instance.SavedTicket, null, () =>
            {
                if (EventTimer.IsOngoing())
                {
                    PopUpManager.Instance.connected();
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }
                else
                {
                    Inventory.Instance.SavedTicket += 1;
                    PlayerManager.Instance.playFab.UpdatePlayerData(null, null, null, null, (int)Inventory.Instance.SavedTicket);
                    SceneManager.LoadScene("GameModeScene");
                    //go back to the game modes selection scene, update selected game type
                    PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Tamat", "Acara istimewa sudah tamat. Terima kasih kerana mengambil bahagian");
                }
            }, () =>
             {
                 PopUpManager.Instance.disconnected();
                 Inventory.Instance.SavedTicket += 1;
             }
            );
        }
        else
        {
            // Regular mode just reloads the current scene without spending anything.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void EnterEvent()
    {
        // Setting gameType to 1 makes Back and NewRound treat later rounds as event rounds.
        Category.gameType = 1;
        SceneManager.LoadScene("EventScene");

    }

    public void MoreInfo()
    {
        Application.OpenURL("http://mobile.publisher.example");
    }

    /// <summary>
    /// Range with float arguments returns a value from 0 to 100, so the check below 30 passes on
    /// about 30% of calls.
    /// </summary>
    public void RateUs()
    {
        //30% chance to show rate us pop-up
        float _random = Random.Range(0f, 100f);
        if(_random < 30)
        {
            PopUpManager.Instance.OpenPopUp(PopUp.RATEUS, null, null);
        }
    }

    /// <summary>
    /// With no stored PlayerName key, the given profile page is shown; otherwise the scene at build
    /// index 2 is loaded.
    /// </summary>
    public void CheckNewGuest(GameObject _profilePage)
    {
        if (!ObscuredPrefs.HasKey("PlayerName"))
        {
            _profilePage.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }

    public void LogOut()
    {
        SceneController.Instance.fbLogOut();
    }

    public void fbInvite()
    {
        // messageTxt is shared by the invite and screenshot flows, so each one writes its own
        // not-connected wording into it.
        FacebookManager.Instance.Invite(fbFailPanel, fbInviteSuccess, fbInviteText);
        messageTxt.text = "Maaf! Anda tidak disambungkan ke Facebook.\nSila log masuk untuk menjemput kawan.";
    }

    public void FBShare()
    {
        FacebookManager.Instance.Share(shareMsg.text, screenshotPanel);
    }

    public void takeScreenshot()
    {
        // The coroutine runs on this component, so it stops if this GameObject is disabled or
        // destroyed.
        StartCoroutine(FacebookManager.Instance.takeScreenshot(screenshot, screenshotPanel, fbFailPanel));
        messageTxt.text = "Maaf! Anda tidak disambungkan ke Facebook.\nSila log masuk untuk kongsi screenshot dengan kawan.";
    }

    /// <summary>
    /// Static, and called by Back and NewRound. It clears the static state of the gameplay classes
    /// and the letter and tile selection collections, sets the time scale back to 1, and restarts
    /// BGM if it is not playing.
    /// </summary>
    public static void Reset()
    {
        // Reset all the variables that is not setted back to null after the game ended
        RevampedCreateTiles.ResetVariable();
        RevampedGameUI.ResetSolving();
        RevampedMoveBox.ResetVariable();
        RevampedPointer.ResetVariable();
        RevampedSolve.ResetVariable();
        RevampedPlayer.ResetVariable();
        RevampedShowAlphabets.ResetVariable();
        RevampedGameUI.ResetVariable();
        NGram.instance.selectedLetters.Clear();
        NGram.instance.selectedCombinations.Clear();

        InGameController.Instance.alreadyChecked.Clear();        
        InGameController.Instance.notRevealed.Clear();
        InGameController.Instance.notSelected.Clear();

        // Undoes any time scaling left over from the round, so the next scene runs at normal
        // speed.
        Time.timeScale = 1;
        if (!SoundManager.speakerBGM.isPlaying)
        {
            SoundManager.instance.PlayBGM("BGM");
        }
    }

    /// <summary>
    /// Moves the highlight box to the clicked button unless it is CloseButton, then shows exactly
    /// one of the four panels based on the button's name. CloseButton reaches the default case,
    /// which only logs and leaves the panels as they are.
    /// </summary>
    public void SwitchPanel(Button bttn)
    {
        clickedBoxImage.SetActive(true);

        if (bttn.name != "CloseButton")
            clickedBoxImage.GetComponent<RectTransform>().position = new Vector2(bttn.transform.position.x, bttn.transform.position.y);

        switch (bttn.name)
        {
            case "StoreOptionButton": // coins button
                soundPanel.SetActive(false);
                leaderboardPanel.SetActive(false);
                profilePanel.SetActive(false);
                storePanel.SetActive(true);
                break;

            case "LeaderBoardOptionButton": //leader board button
                soundPanel.SetActive(false);
                leaderboardPanel.SetActive(true);
                profilePanel.SetActive(false);
                storePanel.SetActive(false);
                break;

            case "SoundOptionButton": //sound button
                soundPanel.SetActive(true);
                leaderboardPanel.SetActive(false);
                profilePanel.SetActive(false);
                storePanel.SetActive(false);
                break;

            case "ProfileButton": //edit profile
                soundPanel.SetActive(false);
                leaderboardPanel.SetActive(false);
                profilePanel.SetActive(true);
                storePanel.SetActive(false);
                break;
            default:
                Debug.Log("No button name found.");
                break;
        }
    }

    public void OpenPanels(Button bttn)
    {
        switch (bttn.name)
        {
            case "BackButton": //go back previous panel
                if(!enterFromUI)
                {
                    settingsPanel.SetActive(true);
                    // Reopening settings always lands on the profile tab, through managePanels.
                    managePanels();
                }
                else
                {
                    enterFromUI = true;
                    storePanel.SetActive(false);

                    if (SceneManager.GetActiveScene().name == "GameModeScene")
                    {
                        AdManager.Instance.ShowBanner();
                    }
                }
                break;

            case "SettingsButton":  //settings button
                // Opening the store from here later makes BackButton return to settings.
                enterFromUI = false;
                settingsPanel.SetActive(true);
                managePanels();
                break;

            case "CoinButton":
                // The store opens on its own, without settingsPanel; BackButton then closes it and
                // may show the banner again.
                enterFromUI = true;
                storePanel.SetActive(true);
                break;
            default:
                Debug.Log("No button name found.");
                break;
        }
    }

    /// <summary>
    /// This function is mainly used to deactivate all panels that is under the variable settingsPanel
    /// </summary>
    private void managePanels()
    {
        soundPanel.SetActive(false);
        leaderboardPanel.SetActive(false);
        profilePanel.SetActive(true);
        storePanel.SetActive(false);
        clickedBoxImage.GetComponent<RectTransform>().position = GameObject.Find("ProfileButton").transform.position;
    }

    private void UpdateSoundSprites()
    {
        // The stored 0 or 1 preference selects the off or on sprite by index.
        soundsUI[0].soundImage.sprite = soundsUI[0].soundSprites[ObscuredPrefs.GetInt("BGM")];
        soundsUI[1].soundImage.sprite = soundsUI[1].soundSprites[ObscuredPrefs.GetInt("SFX")];
    }

    private void GenerateTip()
    {
        // Loads the GameTips text asset from the downloaded bundle and splits it on newlines,
        // dropping empty lines. Range(0, Length) then picks a valid line index whenever at least
        // one line remains.
        TextAsset _textAsset = DownloadAssetBundle.instance.bundle.LoadAsset("GameTips", typeof(TextAsset)) as TextAsset;

        string[] txtLines = _textAsset.text.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        int _tempRandom = UnityEngine.Random.Range(0, txtLines.Length);

        //randomly pick tip from text file
        tipsText.text = "Tip Emas: " + txtLines[_tempRandom];
    }
}
