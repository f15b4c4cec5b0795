/*
 * Pays out one spin of a bonus wheel. The trigger callback records a gold amount from the name of
 * the segment collider the pointer last entered. Update waits until the wheel's Rigidbody2D
 * angular velocity drops below 0.5 and then credits that amount. The hasRead flag links the two:
 * each trigger entry clears it and the payout sets it again, so a payout only ever follows a
 * trigger entry. OnEnable resets the display and fetches tempWheel, so it must run before Update
 * reads it.
 */
using UnityEngine.UI;
using UnityEngine;

public class BonusPointer : MonoBehaviour {

    private Rigidbody2D tempWheel;
    public Text goldEarned;
    public Text currentGold;
    public Button closeBonus;
    public GameObject mainWheel;
    int finalGold;
    /// <summary>
    /// Starts true so that no payout happens before the pointer has entered any segment.
    /// </summary>
    bool hasRead = true;

    void OnEnable()
    {
        closeBonus.interactable = false;

        goldEarned.text = string.Empty;
        currentGold.text = Inventory.Instance.SavedGold.ToString("n0");

        tempWheel = mainWheel.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // The block runs once per settle, because hasRead becomes true at its end and later frames
        // skip it until another trigger entry.
        if (tempWheel.angularVelocity < 0.5 && !hasRead)
        {
            StartCoroutine(DailyBonusManager.instance.timeoutTimer());
            // The count animation runs from the old total to the old total plus finalGold before
            // SavedGold itself is raised, e.g. 20,000 to 22,500 for part03.
            StartCoroutine(SceneController.Instance.cycleGold((int)Inventory.Instance.SavedGold, (int)Inventory.Instance.SavedGold + finalGold, currentGold));
            Inventory.Instance.SavedGold += finalGold;
            PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, null, null, null, null, null, () => { PopUpManager.Instance.connected(); }, () => { PopUpManager.Instance.disconnected(); });
            goldEarned.text = "+ " + finalGold;
            closeBonus.interactable = true;
            hasRead = true;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        SoundManager.instance.PlaySFX("Wheel");
    }

    /// <summary>
    /// Each entry overwrites finalGold, so the last segment entered before the wheel settles
    /// decides the prize, and a collider with an unlisted name gives 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        hasRead = false;

		int tempVal;

        switch (other.gameObject.name)
        {
            case "part01":
                tempVal = 1000;
                break;
            case "part02":
                tempVal = 10000;
                break;
            case "part03":
			    tempVal = 2500;
                break;
            case "part04":
                tempVal = 7500;
                break;
            case "part05":
                tempVal = 5000;
                break;
            case "part06":
                tempVal = 1500;
                break;
            case "part07":
                tempVal = 3500;
                break;
            case "part08":
                tempVal = 7500;
                break;
            case "part09":
                tempVal = 3000;
                break;
            case "part10":
                tempVal = 1000;
                break;
            case "part11":
                tempVal = 5000;
                break;
            case "part12":
                tempVal = 1500;
                break;
            default:
                tempVal = 0;
                break;
        }

        finalGold = tempVal;
    }
}
