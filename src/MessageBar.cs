/*
 * Shows a wrong-answer message on this object's Text for three seconds and then restores the
 * normal message. SwitchText sets a static flag, so one call starts the message on every bar,
 * while each bar keeps its own timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBar : MonoBehaviour
{
    private Text messageText;
    float timer;
    static bool switchToMessage = false;

    void Start()
    {
        messageText = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        if (switchToMessage)
        {
            timer += Time.deltaTime;
            messageText.text = RevampedGameManager.Instance().wrongMessage;

            // Clearing the shared flag here also makes every other bar fall back to the normal
            // message on its next Update.
            if (timer > 3f)
            {
                timer = 0f;
                messageText.text = RevampedGameManager.Instance().normalMessage;
                SwitchText(false);
            }
        }
        else if (timer > 0f)
        {
            // Another bar ended the message: this one falls back too and starts the next at zero.
            timer = 0f;
            messageText.text = RevampedGameManager.Instance().normalMessage;
        }
    }

    public static void SwitchText(bool b)
    {
        switchToMessage = b;
    }

    public void ResetVariable()
    {
        switchToMessage = false;
    }
}
