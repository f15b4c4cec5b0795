/*
 * Runs a timing-slider bonus round. newGame picks one of the minigame objects at random and resets
 * the slider, score and game flags, and openMinigames then binds the matching Animator and shows
 * the panel. Update bounces the slider between its ends until StopSliding scores the stop
 * position, fires the chosen game's animation or striker hit, and starts whenPressed. That
 * coroutine pauses the shared Timer and waits for the animation or striker to finish. It then
 * shows the points for four seconds and calls minigamesHasPlayed, which credits and saves them and
 * re-enables spinning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinigamesManager : MonoBehaviour
{
    protected static MinigamesManager instance;
    public Slider timingSlider;
    public float slideSpeed = 50.0f;

    [Header("Minigames")]
    public GameObject[] minigames;
    public GameObject minigamesPanel;
    public GameObject minigamesUI;
    [Space(10)]
    public Button tapButton;
    public Text pointReceivedText;
    public GameObject pointRecieve;

    [Header("Animator")]
    public GameObject dartAnim;
    public GameObject duckAnim;
    public GameObject fishAnim;
    public GameObject ballAnim;

    [Header("Boolean Call")]
    public bool dartGame;
    public bool duckGame;
    public bool fishGame;
    public bool strikerGame;
    public bool skeeballGame;


    float slide = 0.0f;
    Animator anim;
    public static int receivedPoint;

    public static bool stopped;

    protected MinigamesManager() { }

    /// <summary>
    /// Looks up the first MinigamesManager in the scene on first access and caches it, so it
    /// returns null while none exists.
    /// </summary>
    public static MinigamesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MinigamesManager)) as MinigamesManager;
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update()
    {
        if (!stopped)
        {
            timingSlider.value += slide * Time.deltaTime;

            // Unity's Slider clamps value to its range, so an overshoot lands exactly on minValue
            // or maxValue and these equality tests reverse the direction there.
            if (timingSlider.value == timingSlider.minValue)
            {
                slide = slideSpeed;
            }
            else if (timingSlider.value == timingSlider.maxValue)
            {
                slide = -slideSpeed;
            }
        }
    }

    public void StopSliding()
    {
        // Scores by distance from zero, truncated to an int. For example, -12.7 gives 25-12=13 and
        // 13*50+100=750, 3.4 gives 22*100=2200, and exactly 0 gives 5000. The bands jump at 10:
        // 9.9 scores 1600 but 10.0 scores 850.
        int absoluteValue = 25 - (int)Mathf.Abs(timingSlider.value);

        if (Mathf.Abs(timingSlider.value) >= 10)
        {
            receivedPoint = absoluteValue * 50 + 100;
        }
        else if (Mathf.Abs(timingSlider.value) < 10 && Mathf.Abs(timingSlider.value) > 0)
        {
            receivedPoint = absoluteValue * 100;
        }
        else
        {
            receivedPoint = 5000;
        }

        Debug.Log("Points received: " + receivedPoint);
        // Setting stopped freezes the slider in Update so the scored position stays on screen, and
        // disabling the button keeps the round from being scored twice.
        stopped = true;
        tapButton.interactable = false;
        StartCoroutine(whenPressed());
        pointReceivedText.text = "+" + receivedPoint.ToString("n0");

        // anim is assigned only in openMinigames, so that method must run before StopSliding for
        // these four games. Animation0 plays only for a dead-centre stop.
        if (dartGame || duckGame || fishGame || skeeballGame)
        {
            if (timingSlider.value == 0)
            {
                anim.SetTrigger("Animation0");
            }
            else
            {
                anim.SetTrigger("Animation1");
            }
        }
        else if (strikerGame)
        {
            // The striker game has no Animator here; Highstriker plays the hit itself and later
            // sets the hasPlayed flag that whenPressed waits on.
            if (Highstriker.Instance != null) Highstriker.Instance.HitStriker();
        }
        else
        {
            Debug.Log("No miniGames is activated");
        }
    }

    public void newGame()
    {
        pointRecieve.SetActive(false);
        // Cleared here because openMinigames reassigns it after this method has chosen the game.
        anim = null;
        tapButton.interactable = true;
        // -100 is clamped to the slider's minimum. Setting slide positive at the same time starts
        // the slider moving up on the next frame.
        timingSlider.value = -100;
        receivedPoint = 0;
        slide = slideSpeed;

        for (int i = 0; i < minigames.Length; i++)
        {
            minigames[i].SetActive(false);
        }

        dartGame = false;
        duckGame = false;
        fishGame = false;
        if (Highstriker.Instance != null) Highstriker.Instance.reset();
        strikerGame = false;
        skeeballGame = false;

        // The int overload excludes the upper bound, so the index is always valid for minigames.
        // Only indices 0 to 4 set a flag. Any higher index activates its object with every flag
        // false, which sends StopSliding and whenPressed to their log branches.
        int random = Random.Range(0, minigames.Length);

        switch (random)
        {
            case 0:
                dartGame = true;
                break;
            case 1:
                duckGame = true;
                break;
            case 2:
                fishGame = true;
                break;
            case 3:
                strikerGame = true;
                break;
            case 4:
                skeeballGame = true;
                break;
        }

        stopped = false;
        minigames[random].SetActive(true);
    }

    public void openMinigames()
    {
        newGame();

        if (dartGame)
        {
            anim = dartAnim.GetComponent<Animator>();
        }
        else if (duckGame)
        {
            anim = duckAnim.GetComponent<Animator>();
        }
        else if (fishGame)
        {
            anim = fishAnim.GetComponent<Animator>();
        }
        else if (skeeballGame)
        {
            anim = ballAnim.GetComponent<Animator>();
        }
        else
        {
            Debug.Log("No Valid Minigames is Selected(Excluding High Striker Game)");
        }

        minigamesPanel.SetActive(true);
        minigamesUI.SetActive(true);
    }

    IEnumerator whenPressed()
    {
        // The turn timer stays paused for the whole round and is unpaused only after the points
        // display ends.
        Timer.Instance().SetPauseTimer(true);

        if (dartGame || duckGame || fishGame || skeeballGame)
        {
            // Polls a static flag owned by MinigamesAnimationState every frame until the animation
            // reports it has finished.
            yield return new WaitUntil(() => MinigamesAnimationState.hasFinishAnimation == true);
        }
        else if (strikerGame)
        {
            yield return new WaitUntil(() => Highstriker.Instance.hasPlayed == true);
        }
        else
        {
            Debug.Log("No Valid Minigames");
        }

        pointRecieve.SetActive(true);
        SoundManager.instance.PlaySFX("Jackpot");
        yield return new WaitForSeconds(4);
        minigamesPanel.SetActive(false);
        minigamesUI.SetActive(false);
        Timer.Instance().SetPauseTimer(false);
        minigamesHasPlayed();
    }

    public void minigamesHasPlayed()
    {
        // The same points go into the live currency, the per-session gained total and the current
        // player's score label.
        RevampedGameManager.Instance().inGameCurrency += receivedPoint;
        RevampedGameManager.currencyGained += receivedPoint;
        RevampedPlayer.allPlayersScore[RevampedPlayer.currentPlayer].text = RevampedGameManager.Instance().inGameCurrency.ToString("n0");

        // Adds the points to both IQ totals and pushes gold, shield and IQ through PlayFab. The
        // success and error callbacks only show the connection popups.
        Inventory.Instance.SavedIQ += receivedPoint;
        Inventory.Instance.SavedOverallIQ += receivedPoint;
        PlayerManager.Instance.playFab.UpdatePlayerData(Inventory.Instance.SavedGold, Inventory.Instance.SavedShield, Inventory.Instance.SavedIQ, _campaignName: EventTimer.currentCampaign, successCallback: () => { PopUpManager.Instance.connected(); }, errorCallback: () => { PopUpManager.Instance.disconnected(); });

        // Restores the turn state after the bonus: the timer is reset, solving is cleared, the
        // message is replaced and the spin button is enabled again.
        Timer.Instance().ResetTimer();
        RevampedGameUI.solving = false;
        Timer.Instance().ResetImage();
        RevampedGameManager.Instance().normalMessage = "Tahniah! Anda mendapat bonus, pusingan percuma";
        RevampedGameManager.Instance().messageText.text = RevampedGameManager.Instance().normalMessage;

        RevampedSetClickable.Enable("SpinButton");
    }

    /// <summary>
    /// Only hides the panels. It neither credits points nor unpauses the Timer.
    /// </summary>
    public void timerEndMinigames()
    {
        minigamesPanel.SetActive(false);
        minigamesUI.SetActive(false);
    }
}
