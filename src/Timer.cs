using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turn's countdown. While enabled and not paused it runs down to exactly 0, where
/// RevampedPointer takes the turn as lost; ResetTimer starts a full turn again.
/// </summary>
public class Timer : MonoBehaviour
{
    public static float timeLeft;
    public static bool timerEnabled;

    public float turnTime = 15f;
    public Text timerText;
    public Image timerImage;

    private static Timer instance;
    private bool paused;

    public static Timer Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<Timer>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
        timeLeft = turnTime;
        timerEnabled = false;
    }

    void Update()
    {
        if (timerEnabled && !paused)
        {
            timeLeft = Mathf.Max(0f, timeLeft - Time.deltaTime);
            ShowTime();
        }
    }

    public void ResetTimer()
    {
        timeLeft = turnTime;
        timerEnabled = true;
        ShowTime();
    }

    public void SetPauseTimer(bool pause)
    {
        paused = pause;
    }

    public void ResetImage()
    {
        timerImage.fillAmount = 1f;
    }

    private void ShowTime()
    {
        timerText.text = Mathf.CeilToInt(timeLeft).ToString();
        timerImage.fillAmount = timeLeft / turnTime;
    }
}
