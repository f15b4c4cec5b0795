using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's coins, shields, IQ and tickets on the game mode menu.
/// </summary>
public class GameModeManager : MonoBehaviour
{
    public static GameModeManager instance;

    public Text coinText;
    public Text shieldText;
    public Text iqText;
    public Text ticketText;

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
    }

    void Start()
    {
        updateInfo();
    }

    public void updateInfo()
    {
        coinText.text = Inventory.Instance.SavedGold.ToString("n0");
        iqText.text = Inventory.Instance.SavedIQ.ToString("n0");
        ticketText.text = Inventory.Instance.SavedTicket.ToString("n0");

        // While the ultimate shield is active, its status replaces the shield count.
        if (PlayerManager.Instance.playerData.UltimateShieldActivated)
            shieldText.text = "Aktif";
        else
            shieldText.text = Inventory.Instance.SavedShield.ToString("n0");
    }
}
