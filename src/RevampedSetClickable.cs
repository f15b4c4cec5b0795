using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a gameplay button on or off by its GameObject name ("SpinButton", "B Button"...). The
/// buttons must stay active, since they are found with GameObject.Find.
/// </summary>
public static class RevampedSetClickable
{
    public static void Enable(string name)
    {
        SetInteractable(name, true);
    }

    public static void Disable(string name)
    {
        SetInteractable(name, false);
    }

    private static void SetInteractable(string name, bool interactable)
    {
        GameObject buttonObject = GameObject.Find(name);
        if (buttonObject != null && buttonObject.GetComponent<Button>() != null)
        {
            buttonObject.GetComponent<Button>().interactable = interactable;
        }
    }
}
