/*
 * Runs the special-event screen: on Start it either gives a first-time player ten tickets and
 * shows the welcome panel, or plays the prize animation, then checks the daily login calendar and
 * refreshes the balance texts. Tickets gate gameplay: PlayEvent spends one, saves through
 * PlayerManager's playFab object, and loads the gameplay scene only if EventTimer still reports
 * the event as ongoing. PurchaseTicket and both ChangeTicketAmount overloads share ticketAmount,
 * which the first PurchaseTicket call resets to 1 and the confirming call spends.
 * Inventory.Instance holds the balances these methods read and write.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using MiniJSONV;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Size of the pending ticket purchase; the confirming PurchaseTicket call charges ticketPrice
    /// times this value, and the ChangeTicketAmount overloads only accept amounts the gold can
    /// cover.
    /// </summary>
    int ticketAmount = 1;
    /// <summary>
    /// Set by the first Awake; any later EventManager destroys its own GameObject instead.
    /// </summary>
    public static EventManager instance;
    public GameObject dailyEngagementPanel;
    public GameObject welcomePanel;

    /// <summary>
    /// Seven-day login rewards indexed by ED001 progress minus one, so day 1 is element 0;
    /// CheckEventCalendar grants every reward of the matching entry but displays only the first
    /// reward's amount.
    /// </summary>
    public static MissionCenter.Mission[] eventCalendar = new MissionCenter.Mission[]
    {
        new MissionCenter.Mission("ED001", "MissionDailies", 1, new MissionCenter.Reward[] {new MissionCenter.Reward("IQ", 100) }),
        new MissionCenter.Mission("ED002", "MissionDailies", 2, new MissionCenter.Reward[] {new MissionCenter.Reward("IQ", 200) }),
        new MissionCenter.Mission("ED003", "MissionDailies", 3, new MissionCenter.Reward[] {new MissionCenter.Reward("IQ", 500) }),
        new MissionCenter.Mission("ED004", "MissionDailies", 4, new MissionCenter.Reward[] {new MissionCenter.Reward("Ticket", 10) }),
        new MissionCenter.Mission("ED005", "MissionDailies", 5, new MissionCenter.Reward[] {new MissionCenter.Reward("Shield", 1) }),
        new MissionCenter.Mission("ED006", "MissionDailies", 6, new MissionCenter.Reward[] {new MissionCenter.Reward("Shield", 2) }),
        new MissionCenter.Mission("ED007", "MissionDailies", 7, new MissionCenter.Reward[] {new MissionCenter.Reward("IQ", 1000), new MissionCenter.Reward("Shield", 3), new MissionCenter.Reward("Ticket", 15) }),
    };

    private NavigationManager naviManager;

    /// <summary>
    /// Static, so it keeps its value across scene loads: the prize animation bool is true on the
    /// first ShowPrize call and false on every later one.
    /// </summary>
    private static bool showPrize = true;
    public Animator prizeAnim;
    public PrizeCarousel prizeCarousel;

    public Text coinText;
    public Text shieldText;
    public Text iqText;

    /// <summary>
    /// Each image's GameObject name is the asset key LoadAssets looks up in the downloaded bundle.
    /// </summary>
    public Image[] BundledImgs;

    [Header("Purchasing Tickets")]
    public Text ticketText;
    public Text priceText;
    public InputField ticketInputField;
    public Button ticketYesBtn;
    public int ticketPrice;

    [Header("Daily Bonus Calendar")]
    public GameObject[] dailyShadows;

    [Header("Daily Bonus Calendar")]
    public GameObject[] popShadows;

    public Sprite[] dailyRewardSprites;

    System.DateTime currentDate;
    System.DateTime oldDate;
    System.TimeSpan difference;
    double differenceInSeconds;
    /// <summary>
    /// CheckEventCalendar grants a day's reward after one of these spans and resets the streak
    /// after two.
    /// </summary>
    double twentyFourHours = 86400;// 60 * 60 * 24;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // NavigationManager must be on the same GameObject; child 1 of its notificationUI is shown
        // for a ticket purchase, child 2 when gold is short and child 3 when no tickets are left.
        naviManager = GetComponent<NavigationManager>();
    }
    private void Start()
    {
        //check if this is a first time entering game event mode
        //if yes then show the welcome panel and distribute tickets to player
        if(PlayerManager.Instance.playerData.NewToEventMode == NewToEvent.TRUE) { 
            // The balance is set, not added to, and the same save sends NewToEvent.FALSE for the
            // first-time flag.
            Inventory.Instance.SavedTicket = 10;
                PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, NewToEvent.FALSE, Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () =>
                {
                    PopUpManager.Instance.connected();
                }, () =>
                {
                    PopUpManager.Instance.disconnected();
                });
            welcomePanel.SetActive(true);
            AdManager.Instance.HideBanner();
        }
        else
        {
            // Returning players see the prize animation; first-timers get the welcome panel
            // instead.
            ShowPrize();
        }
        // Runs after the first-time grant, so a daily reward's save already includes those ten
        // tickets.
        CheckEventCalendar();
        UpdateText();
    }

    public void ShowPrize()
    {
        // The flag is passed and then cleared, so the first call in the process sets the bool true
        // and a return to this scene sets it false.
        prizeAnim.SetBool("ShowPrize", showPrize);
        showPrize = false;
    }

    public void PlayEvent()
    {
        // The ticket is taken locally before the save; the failure callback gives it back, so a
        // failed save does not cost a ticket.
        if(Inventory.Instance.SavedTicket > 0)
        {
            PopUpManager.Instance.OpenPopUp(PopUp.LOADING);
            Inventory.Instance.SavedTicket -= 1;
            PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, null, Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () =>
            {
                // The event may have ended while the save was in flight; the ticket is then
                // returned and saved again, and the player is sent back to mode selection.
                if (EventTimer.IsOngoing())
                {
                    PopUpManager.Instance.connected();
                    LoadEvent();
                }
                else
                {
                    // The event ended while the save was pending, so the refunded count is saved
                    // again before the scene changes.
                    Inventory.Instance.SavedTicket += 1;
                    PlayerManager.Instance.playFab.UpdatePlayerData(null, null, null, null, Inventory.Instance.SavedTicket);
                    SceneManager.LoadScene("GameModeScene");
                    PopUpManager.Instance.OpenPopUp(PopUp.SUCCESS, "Tamat", "Acara istimewa sudah tamat. Terima kasih kerana mengambil bahagian");
                }
            }, () =>
            {
                PopUpManager.Instance.disconnected();
                // Only the local count is restored, since the save that took the ticket failed.
                Inventory.Instance.SavedTicket += 1;
            });
            
            
        }
        else
        {
            // No tickets left: only child 3 of the notification UI is shown.
            naviManager.notificationUI.SetActive(true);
            naviManager.notificationUI.transform.GetChild(1).gameObject.SetActive(false);
            naviManager.notificationUI.transform.GetChild(2).gameObject.SetActive(false);
            naviManager.notificationUI.transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    public void OpenMall()
    {
        // Counts the visit toward MissionMall before handing off to the browser.
        MissionCenter.UpdateMission("MissionMall", 1);
        Application.OpenURL("http://m.mall.example");
    }

    public void PurchaseTicket()
    {
        // Two-step flow keyed on whether the notification UI is open: the first call opens the
        // purchase panel at one ticket, the second charges for ticketAmount. Only a single
        // ticket's price is checked here; larger amounts are limited by ChangeTicketAmount.
        if(Inventory.Instance.SavedGold >= ticketPrice){
            if (!naviManager.notificationUI.activeSelf)
            {
                ticketAmount = 1;
                ticketInputField.text = ticketAmount.ToString("n0");
                priceText.text = ticketPrice.ToString("n0");
                naviManager.notificationUI.SetActive(true);
                naviManager.notificationUI.transform.GetChild(1).gameObject.SetActive(true);
                naviManager.notificationUI.transform.GetChild(2).gameObject.SetActive(false);
                naviManager.notificationUI.transform.GetChild(3).gameObject.SetActive(false);
            }
            else //confirmation pop up
            {
                // Example: ticketPrice 500 and ticketAmount 3 take 1,500 gold and add 3 tickets;
                // the texts update and the panel closes without waiting for the save.
                Inventory.Instance.SavedGold -= ticketPrice * ticketAmount;
                Inventory.Instance.SavedTicket += ticketAmount;
                SoundManager.instance.PlaySFX("Purchase");
                UpdateText();
                naviManager.notificationUI.SetActive(false);
                PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, null, Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () =>
                {
                    PopUpManager.Instance.connected();
                }, () =>
                {
                    PopUpManager.Instance.disconnected();
                });
            }
        }
        else
        {
            naviManager.notificationUI.SetActive(true);
            naviManager.notificationUI.transform.GetChild(1).gameObject.SetActive(false);
            naviManager.notificationUI.transform.GetChild(2).gameObject.SetActive(true);
            naviManager.notificationUI.transform.GetChild(3).gameObject.SetActive(false);
            naviManager.notificationUI.transform.Find("InsufficientMoneyPanel/MessagePanel/TitleText").GetComponent<Text>().text = "Tidak cukup koin!";
            // The message is rewritten on each call because it includes the current single-ticket
            // price.
            naviManager.notificationUI.transform.Find("InsufficientMoneyPanel/MessagePanel/MessageText").GetComponent<Text>().text = "Satu tiket kos " + ticketPrice.ToString("n0") + " koin";
        }
    }

    public void ChangeTicketAmount(int difference)
    {
        // Steps the amount by a button's difference: reaching 0 snaps back to 1, and a step the
        // gold cannot pay for is undone. Example: gold 1,000, price 400, amount 2; +1 would cost
        // 1,200, so the amount returns to 2.
        ticketAmount += difference;
        if (ticketAmount == 0)
        {
            ticketAmount = 1;
        }
        else if (Inventory.Instance.SavedGold < ticketPrice * (ticketAmount))
        {
            ticketAmount -= difference;
        }
        ticketInputField.text = (ticketAmount).ToString("n0");
        priceText.text = (ticketPrice * ticketAmount).ToString("n0");
    }

    public void ChangeTicketAmount(string newAmount)
    {
        int intAmount = 0;
        // Typed input: zero disables confirm, a negative becomes positive, and an unaffordable
        // amount puts the last accepted amount back in the field. Text that is not an int,
        // including an empty field, disables confirm and zeroes the amount and price.
        if(int.TryParse(newAmount, out intAmount))
        {
            if (intAmount == 0)
            {
                ticketYesBtn.interactable = false;
            }
            else
            {
                ticketYesBtn.interactable = true; 
            }
            newAmount = Mathf.Abs(int.Parse(newAmount)).ToString();
            // The long cast keeps this product from overflowing int; for example, 500 times
            // 5,000,000 is 2.5 billion, past int.MaxValue.
            if (Inventory.Instance.SavedGold < (long)ticketPrice * (int.Parse(newAmount)))
            {
                ticketInputField.text = ticketAmount.ToString("n0");
            }
            else
            {
                ticketAmount = int.Parse(newAmount);
                ticketInputField.text = newAmount;
                priceText.text = (ticketPrice * ticketAmount).ToString("n0");
            }
        }
        else
        {
            ticketYesBtn.interactable = false;
            ticketAmount = 0;
            priceText.text = (0).ToString();
            return;
        }
    }

    public void CheckEventCalendar()
    {
        // Server time, in local time, is compared with the last claim time stored as text in
        // playerData. If that text does not parse, oldDate stays DateTime.MinValue, so the gap is
        // huge and both checks below pass.
        currentDate = PlayfabManager.GetTime().ToLocalTime();
        Debug.Log("currentDate:" +currentDate);
        DateTime oldDate = new DateTime();
        
        DateTime.TryParse(PlayerManager.Instance.playerData.EventCalendarTime, out oldDate);
        difference = currentDate.Subtract(oldDate);
        differenceInSeconds = difference.TotalSeconds;
       
        // A gap of 48 hours or more means a day was skipped, so the negative of the current ED001
        // progress is sent to reset the streak before today is counted.
        if (differenceInSeconds >= twentyFourHours*2)//if the player has missed a day
        {
            
            PlayerManager.Instance.playFab.UpdatePlayerAchievements("ED001", -MissionCenter.GetCurrentProgress("ED001"));//RESET THE CALENDAR
        }
        // Example: a last claim 30 hours ago counts one more day, while 50 hours ago resets first
        // and then counts. Progress is not raised past eventCalendar.Length, so after day 7 each
        // claim repeats the seventh reward.
        if(differenceInSeconds >= twentyFourHours){//show the popup if 24 hrs passed
            if (MissionCenter.GetCurrentProgress("ED001") + 1 <= eventCalendar.Length)
            {
                PlayerManager.Instance.playFab.UpdatePlayerAchievements("ED001", 1);
            }
            // The time of this visit is stored, so the next reward needs another 24 hours from
            // now, not from midnight.
            PlayerManager.Instance.playFab.UpdateEventCalendarTime(currentDate.ToString());
            int currentProgress = MissionCenter.GetCurrentProgress("ED001");
            // Progress counts from 1, so day n reads element n - 1.
            MissionCenter.Reward[] rewardNames = eventCalendar[currentProgress - 1].rewards;
            for (int i = 0; i < rewardNames.Length; i++) {
                
                //display rewards and update inventory
                
                switch (rewardNames[i].name)
                {
                    case "Ticket":
                        Inventory.Instance.SavedTicket += rewardNames[i].amount;
                        break;
                    case "Coin":
                        Inventory.Instance.SavedGold += rewardNames[i].amount;
                        break;
                    case "Shield":
                        Inventory.Instance.SavedShield += rewardNames[i].amount;
                        break;
                    case "IQ":
                        Inventory.Instance.SavedIQ += rewardNames[i].amount;
                        Inventory.Instance.SavedOverallIQ += rewardNames[i].amount;
                        break;
                    default:
                        Debug.Log("Not a valid reward");
                        break;
                }
                
            }
            dailyEngagementPanel.SetActive(true);
            // Both the top and bottom images use the same day's sprite, so dailyRewardSprites also
            // needs an element for each day; on day 7 the text shows only the 1,000 from its first
            // reward.
            dailyEngagementPanel.transform.Find("PanelImage/TopRewardImage/RewardFrameImage/RewardImage").GetComponent<Image>().sprite = dailyRewardSprites[currentProgress - 1];
            dailyEngagementPanel.transform.Find("PanelImage/TopRewardImage/RewardFrameImage/RewardText").GetComponent<Text>().text = eventCalendar[currentProgress - 1].rewards[0].amount.ToString("n0");
            dailyEngagementPanel.transform.Find("PanelImage/MessagePanel/MessageText").GetComponent<Text>().text = "Anda telah log masuk hari ke-"+currentProgress+"!";
            dailyEngagementPanel.transform.Find("PanelImage/BottomRewardImage/RewardFrameImage/RewardImage").GetComponent<Image>().sprite = dailyRewardSprites[currentProgress - 1];
            dailyEngagementPanel.transform.Find("PanelImage/BottomRewardImage/RewardFrameImage/RewardText").GetComponent<Text>().text = eventCalendar[currentProgress - 1].rewards[0].amount.ToString("n0");           
            SoundManager.instance.PlaySFX("Daily");
            // All balances are saved together once every reward of the day has been applied.
            PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, null, Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () =>
            {
                PopUpManager.Instance.connected();
            }, () =>
            {
                PopUpManager.Instance.disconnected();
            });
        }

        // Runs on every visit, not only on a claim; it only switches shadows on, marking each day
        // already reached.
        for (int i = 0; i < MissionCenter.GetCurrentProgress("ED001"); i++)
        {
            dailyShadows[i].SetActive(true);
            popShadows[i].SetActive(true);
        }
        
    }

    public void UpdateText()
    {
        coinText.text = Inventory.Instance.SavedGold.ToString("n0");
        shieldText.text = Inventory.Instance.SavedShield.ToString("n0");
        iqText.text = Inventory.Instance.SavedIQ.ToString("n0");
        ticketText.text = Inventory.Instance.SavedTicket.ToString("n0");

        // While the ultimate shield is active, a fixed label replaces the shield count.
        if (PlayerManager.Instance.playerData.UltimateShieldActivated)
        {
            shieldText.text = "Aktif";
        }else
        {
            shieldText.text = Inventory.Instance.SavedShield.ToString("n0");
        }
    }

    /// <summary>
    /// The loading popup stays up while the gameplay scene loads asynchronously, and the static
    /// category is set before the load starts.
    /// </summary>
    void LoadEvent() {
        PopUpManager.Instance.OpenPopUp(PopUp.LOADING);
        Category.category = "Malaysia";      
        SceneManager.LoadSceneAsync("GameplayScene");
    }

    /// <summary>
    /// Swaps each bundled image's sprite for the bundle asset with the same name; nothing changes
    /// until the bundle has downloaded, and an asset that is not a Sprite gives null from the as
    /// cast.
    /// </summary>
    void LoadAssets()
    {
        if (DownloadAssetBundle.instance.bundle != null)
        {
            for (int i = 0; i < BundledImgs.Length; i++)
            {
                BundledImgs[i].sprite = DownloadAssetBundle.instance.bundle.LoadAsset(BundledImgs[i].name, typeof(Sprite)) as Sprite;
            }
        }
    }
}
