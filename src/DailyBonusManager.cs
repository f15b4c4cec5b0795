using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Opens the bonus wheel once a day, or again after a rewarded ad ("claim2ndTime"), spins it, and
/// saves the claim time once BonusPointer has paid the reward.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    public static DailyBonusManager instance;

    public GameObject DailyBonus;
    public Rigidbody2D bonusWheel;
    // The pointer stays off until the wheel spins, so it reads only where a spin stops.
    public BonusPointer bonusPointer;
    public float minTorque = 10f, maxTorque = 20f;
    public float closeDelay = 3f;

    private bool spun;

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
        DateTime lastClaim;
        DateTime.TryParse(PlayerManager.Instance.playerData.DailyBonusTime, out lastClaim);

        if (PlayfabManager.GetTime().Subtract(lastClaim).TotalHours >= 24 || PrefsManager.GetBool("claim2ndTime"))
        {
            bonusPointer.gameObject.SetActive(false);
            DailyBonus.SetActive(true);
        }
    }

    // The bonus wheel's spin button.
    public void SpinWheel()
    {
        if (spun)
            return;
        spun = true;

        bonusPointer.gameObject.SetActive(true);
        bonusWheel.AddTorque(UnityEngine.Random.Range(minTorque, maxTorque), ForceMode2D.Impulse);
    }

    public IEnumerator timeoutTimer()
    {
        // The reward is paid: stop the wheel's last creep so the pointer reads no other segment.
        bonusWheel.angularVelocity = 0;
        PlayerManager.Instance.playFab.UpdateDailyBonusTime(PlayfabManager.GetTime().ToString());
        PrefsManager.UpdateBool("claim2ndTime", false);

        yield return new WaitForSeconds(closeDelay);

        CloseBonus();
    }

    // The bonus panel's close button (BonusPointer enables it once the reward is paid).
    public void CloseBonus()
    {
        spun = false;
        DailyBonus.SetActive(false);
        bonusPointer.gameObject.SetActive(false);
        GameModeManager.instance.updateInfo();
    }
}
