using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's board: its texts and images, the round's currency (coins, or IQ in event
/// mode), the messages, and the end of a round (win, lose, double-up) with what it saves.
/// </summary>
public class RevampedGameManager : MonoBehaviour
{
    [Header("Board")]
    public Text messageText;
    public Text difficultyText;
    public Text categoryText;
    public Text playerNameText;
    public Text goldTxt;
    public Text shieldTxt;
    public Image avatarImage;
    public Image shieldImg;
    public GameObject starPanel;
    public Sprite emptyStar;
    // The player's and the opponent's score texts, in that order.
    public Text[] playerScoreTexts;

    [Header("Dialogs")]
    public GameObject doubleUpDialog;
    public GameObject buyShieldDialog;
    public GameObject winPanel;
    public Text winAmountText;
    public GameObject losePanel;
    public Text loseAmountText;

    [HideInInspector] public int inGameCurrency;
    [HideInInspector] public string currency;
    [HideInInspector] public string normalMessage;
    [HideInInspector] public string wrongMessage;
    [HideInInspector] public bool jackpot, bonusShield, doubleUp, gameInProgress;

    public static int currencyGained;

    private static RevampedGameManager instance;

    public static RevampedGameManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<RevampedGameManager>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
        currencyGained = 0;
        inGameCurrency = Category.gameType == 0 ? Inventory.Instance.SavedGold : Inventory.Instance.SavedIQ;
        currency = Category.gameType == 0 ? "koin" : "IQ";

        RevampedPlayer.ResetVariable();
        RevampedPlayer.allPlayersName[0] = string.IsNullOrEmpty(PlayerManager.Instance.playerData.Name) ? "Pemain" : PlayerManager.Instance.playerData.Name;
        RevampedPlayer.allPlayersScore = playerScoreTexts;
    }

    void Start()
    {
        gameInProgress = true;
        RevampedPlayer.allPlayersScore[0].text = inGameCurrency.ToString("n0");
        RevampedPlayer.allPlayersScore[1].text = "0";
        InGameController.Instance.InitStart();
    }

    /// <summary>
    /// Pays the player's win: winScore, plus jackpotScore after a jackpot, doubled after the
    /// double-up ad. Runs once a round.
    /// </summary>
    public void SetWin()
    {
        if (!gameInProgress)
            return;

        doubleUpDialog.SetActive(false);
        int winnings = Category.winScore + (jackpot ? Category.jackpotScore : 0);
        if (doubleUp)
            winnings *= 2;

        inGameCurrency += winnings;
        currencyGained += winnings;
        SaveCurrency();

        MissionCenter.UpdateMission("MissionWins", 1);
        EndRound();
        winAmountText.text = "+" + winnings.ToString("n0") + " " + currency;
        winPanel.SetActive(true);
    }

    /// <summary>
    /// Charges loseScore from the round's coins in regular mode, as leaving an unfinished round
    /// does, floored at 0.
    /// </summary>
    public void SetLose()
    {
        if (!gameInProgress)
            return;

        int lost = 0;
        if (Category.gameType == 0)
        {
            lost = Mathf.Min(Category.loseScore, inGameCurrency);
            inGameCurrency -= lost;
            currencyGained = Mathf.Max(0, currencyGained - lost);
            SaveCurrency();
        }

        MissionCenter.UpdateMission("MissionLoses", 1);
        EndRound();
        loseAmountText.text = "-" + lost.ToString("n0") + " " + currency;
        losePanel.SetActive(true);
    }

    // Its buttons: AdManager.ShowRewardedAd("DoubleUpQuota"), whose reward doubles and wins, or SetWin.
    public void ShowDoubleUpPanel()
    {
        doubleUpDialog.SetActive(true);
    }

    public void EnablePanel(string panel)
    {
        switch (panel)
        {
            case "BuyShield":
                // RevampedPointer.Bankrupt closes it and starts the timer again.
                Timer.Instance().SetPauseTimer(true);
                buyShieldDialog.SetActive(true);
                break;
            default:
                Debug.Log("No panel named " + panel);
                break;
        }
    }

    public void updatePlayerInfo()
    {
        goldTxt.text = inGameCurrency.ToString("n0");
        if ((bool)PlayerManager.Instance.playerData.UltimateShieldActivated)
        {
            shieldImg.sprite = SceneController.Instance.ultiShield;
            shieldTxt.text = "Aktif";
        }
        else
        {
            shieldImg.sprite = SceneController.Instance.normalShield;
            shieldTxt.text = Inventory.Instance.SavedShield.ToString("n0");
        }
    }

    // Saved as ProcessGold saves: coins in regular mode, IQ and overall IQ in event mode.
    private void SaveCurrency()
    {
        if (Category.gameType == 0)
        {
            Inventory.Instance.SavedGold = inGameCurrency;
        }
        else
        {
            int before = Inventory.Instance.SavedIQ;
            Inventory.Instance.SavedIQ = inGameCurrency;
            Inventory.Instance.SavedOverallIQ += Inventory.Instance.SavedIQ - before;
        }
        PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, null, null, EventTimer.currentCampaign, () => { PopUpManager.Instance.connected(); }, () => { PopUpManager.Instance.disconnected(); });
        RevampedPlayer.allPlayersScore[PlayerType.Player].text = inGameCurrency.ToString("n0");
    }

    private void EndRound()
    {
        gameInProgress = false;
        Timer.timerEnabled = false;
        MissionCenter.UpdateMission("MissionPlays", 1);
    }
}
