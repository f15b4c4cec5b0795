/*
 * Keeps the keyboard panel state in statics: currentBox is 0 when hidden and 1 when shown, so
 * HideKeyboard and ShowKeyboard fire their Animator trigger only on a real change.
 */
using UnityEngine;

public class RevampedMoveBox : MonoBehaviour
{
    static GameObject choice, keypad;
    public static Animator buttonAnim = null;
    static Vector3 upPos;
    static Vector3 downPos;

    public static int currentBox = 0;

    void Start()
    {
        choice = GameObject.Find("ChoicePanel");
        keypad = GameObject.Find("KeypadPanel");

        buttonAnim = GameObject.Find("ButtonsPanel").GetComponent<Animator>();

        upPos = choice.transform.position;
        downPos = keypad.transform.position;
    }

    /// <summary>
    /// Start must have run first, because buttonAnim is looked up there.
    /// </summary>
    public static void HideKeyboard()
    {
        if (currentBox == 1)
        {
            currentBox = 0;
            buttonAnim.SetTrigger("HideKeyboard");
        }
    }

    public static void ShowKeyboard()
    {
        if (currentBox == 0)
        {
            currentBox = 1;
            buttonAnim.SetTrigger("ShowKeyboard");
        }
    }

    public static void ResetVariable()
    {
        HideKeyboard();
    }
}
