/*
 * Shows and hides a fixed set of UI panels from one singleton built from a prefab. OpenPopUp first
 * deactivates every panel, then activates the one for the requested PopUp type and fills in its
 * texts. The confirmation overload rebinds the Yes and No buttons to the caller's callbacks.
 * connected and disconnected pair the panel change with Time.timeScale, so time-scaled play stops
 * while the disconnected panel is up. retryConnection resends player data with callbacks that
 * route back into connected or disconnected, so a failed retry reopens the same panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class PopUpManager : MonoBehaviour
{
    private const string POPUP_PATH = "Prefab/PopUp";

    [SerializeField]
    [Header("Loading Indicator Panel")]
    private GameObject loadingIndicator;

    [SerializeField]
    [Header("Notification Panel")]
    private GameObject notificationPanel;

    [SerializeField]
    private GameObject notificationCorrectPanel;

    [SerializeField]
    private GameObject notificationErrorPanel;

    [Header("Disconnected Panel")]
    [SerializeField]
    private GameObject disconnectedPanel;

    [SerializeField]
    private GameObject errorPanel;

    [SerializeField]
    private Button tryAgainButton;
    
    [SerializeField]
    [Header("PopUp Panel")]
    private GameObject popUpPanel;

    [SerializeField]
    private Text popUpTitle;

    [SerializeField]
    private Text popUpMessage;

    [SerializeField]
    private Button popUpYesBtn;

    [SerializeField]
    private Button popUpNoBtn;

    [SerializeField]
    [Header("RateUs Panel")]
    private GameObject rateUsPanel;

    private static PopUpManager _instance;

    /// <summary>
    /// Creates the manager lazily on first access by instantiating the prefab at POPUP_PATH from
    /// Resources and keeps it across scene loads. If the instantiated object has no PopUpManager,
    /// _instance stays null and the next access tries again.
    /// </summary>
    public static PopUpManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject newPopUpManager = Instantiate(Resources.Load(POPUP_PATH, typeof(GameObject))) as GameObject;
                _instance = newPopUpManager.GetComponent<PopUpManager>();

                if (_instance)
                    DontDestroyOnLoad(_instance);
            }

            return _instance;
        }
    }

    public void OpenPopUp(PopUp type, string title = null, string msg = null)
    {
        // Clearing first means only the requested group stays visible; the CLOSE case therefore
        // only needs this clearing, and its own call repeats it.
        CloseExistingPopUp();
        
        switch (type)
        {
            case PopUp.LOADING:
                loadingIndicator.SetActive(true);
                break;

            case PopUp.SUCCESS:
                notificationPanel.SetActive(true);
                notificationCorrectPanel.SetActive(true);
                SetPopUpPanelText(notificationCorrectPanel, title, msg);
                break;

            case PopUp.ERROR:
                notificationPanel.SetActive(true);
                notificationErrorPanel.SetActive(true);
                SetPopUpPanelText(notificationErrorPanel, title, msg);
                break;

            case PopUp.CONFIRMATION:
                popUpPanel.SetActive(true);
                // A null title or message leaves the existing text on that Text unchanged (see
                // SetPopUpPanelText).
                SetPopUpPanelText(popUpTitle, title);
                SetPopUpPanelText(popUpMessage, msg);
                break;

            case PopUp.DISCONNECTED:
                disconnectedPanel.SetActive(true);
                tryAgainButton.interactable = true;
                // The texts are written into errorPanel, although only disconnectedPanel is
                // activated here, so errorPanel needs NotificationText and NotificationSubText
                // children.
                SetPopUpPanelText(errorPanel, "Tiada Internet", "Sila semak sambungan internet anda dan cuba lagi!");
                break;

            case PopUp.RATEUS:
                rateUsPanel.SetActive(true);
                break;

            case PopUp.CLOSE:
                CloseExistingPopUp();
                break;
        }
	}

    /// <summary>
    /// Only CONFIRMATION is handled, and any other type does nothing. Listeners are removed before
    /// adding, so repeated calls do not stack earlier callbacks. Each button hides the panel, plays
    /// a sound and then calls its callback if one was given.
    /// </summary>
    public void OpenPopUp(PopUp type, string title, string msg, Action yes, Action no)
    {
        switch (type)
        {
            case PopUp.CONFIRMATION:
                OpenPopUp(type, title, msg);

                popUpYesBtn.onClick.RemoveAllListeners();
                popUpNoBtn.onClick.RemoveAllListeners();
                popUpYesBtn.onClick.AddListener(() => {
                    popUpPanel.SetActive(false);
                    SoundManager.instance.PlaySFX("Positive");
                    if (yes != null) yes();
                });
                popUpNoBtn.onClick.AddListener(() => {
                    popUpPanel.SetActive(false);
                    SoundManager.instance.PlaySFX("Negative");
                    if (no != null) no();
                });
                break;
        }
	}

    /// <summary>
    /// A timeScale of 0 freezes time-scaled updates until connected or retryConnection(false) sets
    /// it back to 1.
    /// </summary>
    public void disconnected()
    {
        Time.timeScale = 0;

        OpenPopUp(PopUp.DISCONNECTED);
    }

    public void connected()
    {
        Time.timeScale = 1;

        OpenPopUp(PopUp.CLOSE);
    }

    /// <summary>
    /// With true, it resends gold, shield, IQ, ticket and campaign, and keeps the try-again button
    /// disabled until a callback closes or reopens the panel. With false, it restores time, closes
    /// popups and logs out.
    /// </summary>
    public void retryConnection(bool _retry)
    {
        if (_retry)
        {
            tryAgainButton.interactable = false;
            PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, null, Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () => { Instance.connected(); }, () => { Instance.disconnected(); });
        }
        else
        {
            Time.timeScale = 1;

            OpenPopUp(PopUp.CLOSE);

            SceneController.Instance.fbLogOut();
        }
    }

	public void OpenStorePage()
	{
		Application.OpenURL ("market://details?id=com.example.wheelgame");
	}
	
    private void SetPopUpPanelText(GameObject notificationPanel, string title = null, string message = null)
    {
        // Find returns null for a missing child, so any panel passed here must have both
        // NotificationText and NotificationSubText children carrying a Text.
        Text tempTitle = notificationPanel.transform.Find("NotificationText").GetComponent<Text>();
        Text tempMessage = notificationPanel.transform.Find("NotificationSubText").GetComponent<Text>();

        SetPopUpPanelText(tempTitle, title);
        SetPopUpPanelText(tempMessage, message);
    }

    private void SetPopUpPanelText(Text popUp, string text = null)
    {
        popUp.text = text == null ? popUp.text : text;
    }
    
    private void CloseExistingPopUp()
    {
        popUpPanel.SetActive(false);
        notificationPanel.SetActive(false);
        notificationErrorPanel.SetActive(false);
        notificationCorrectPanel.SetActive(false);
        loadingIndicator.SetActive(false);
        disconnectedPanel.SetActive(false);
        rateUsPanel.SetActive(false);
    }
}
