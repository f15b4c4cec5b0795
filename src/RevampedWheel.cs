/*
 * Drives the prize wheel: SpinTheWheel arms RevampedPointer's static flags and applies a random
 * torque, the Animator moves the wheel in and out, and SetWheelToIdle hands the stopped result to
 * RevampedPointer. jackpot and bankrupt choose the return animation.
 */
using UnityEngine;

public class RevampedWheel : MonoBehaviour
{
    private Animator anim;
    public RevampedPointer pointer;
    public GameObject wheel;
    public bool jackpot, bankrupt;
    bool jackPotHasPlay = false;
    public static RevampedWheel instance;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        anim = GetComponent<Animator>();
        // Starts at a random whole degree from 0 to 359.
        wheel.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }

    public void MoveWheel()
    {
        anim.SetTrigger("Move");
        Timer.Instance().SetPauseTimer(true);
    }

    public void SpinTheWheel()
    {
        Debug.Log("Spin");
        Timer.timerEnabled = false;
        RevampedPointer.hasRead = false;
        RevampedPointer.firstSpin = false;
        RevampedPointer.spinning = true;
        Random.seed = (int)System.DateTime.Now.Ticks;
        // Torque falls between 65000 and 120000 and is applied negative, so the wheel turns
        // clockwise.
        float tor = 55000 + Random.Range(10000, 65000);
        wheel.GetComponent<Rigidbody2D>().AddTorque(-tor, ForceMode2D.Impulse);
    }

    public void MoveWheelBack()
    {
        // Jackpot wins over bankrupt; bankrupt clears itself here, while jackpot stays set until
        // ResetJackpot.
        if (jackpot == true)
        {
            Debug.Log("jackpot out");
            anim.SetTrigger("Jackpot");
        }
        else if (bankrupt == true)
        {

            Debug.Log("jackpot out");
            anim.SetTrigger("Bankrupt");
            bankrupt = false;
        }
        else
        {
            anim.SetTrigger("Back");
        }
    }

    public void SetWheelToIdle()
    {
        Timer.Instance().SetPauseTimer(false);
        pointer.HasReadAndAfterTurn();
    }
    public void CheckAnimState()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("MoveBack"))
        {
            anim.SetBool("Move", false);
        }
    }

    public void TriggerJackpot()
    {
        if(jackPotHasPlay)
        {
            return;
        }
        jackpot = true;
    }

    public void ResetJackpot()
    {
        // From here on TriggerJackpot never sets jackpot again on this wheel.
        jackPotHasPlay = true;
        jackpot = false;
    }
}
