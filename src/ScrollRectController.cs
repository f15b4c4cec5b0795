using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out the game mode menu's category buttons, one for each category of the player's
/// CategoryList, each named after its category for NavigationManager.SelectCategory.
/// </summary>
public class ScrollRectController : MonoBehaviour
{
    public GameObject categoryButton;
    public Transform content;
    public NavigationManager navigationManager;
    public float buttonSpacing = 120f;

    public void InitButtonPositions()
    {
        for (int i = 0; i < PlayerManager.Instance.playerData.CategoryList.categories.Count; i++)
        {
            CategoryData data = PlayerManager.Instance.playerData.CategoryList.categories[i];

            // A second run (after PurchaseCategory) updates the buttons already laid out.
            Transform buttonTransform = content.Find(data.Name);
            if (buttonTransform == null)
            {
                GameObject newButton = Instantiate(categoryButton);
                newButton.name = data.Name;
                newButton.transform.SetParent(content, false);
                newButton.transform.localPosition = new Vector3(0, -buttonSpacing * i, 0);
                newButton.transform.Find("NameText").GetComponent<Text>().text = data.Name;

                Button bttn = newButton.GetComponent<Button>();
                bttn.onClick.AddListener(() => navigationManager.SelectCategory(bttn));
                buttonTransform = newButton.transform;
            }

            buttonTransform.Find("LockImage").gameObject.SetActive(data.Unlocked == 0);
            buttonTransform.Find("LockImage/CostText").GetComponent<Text>().text = data.PurchaseCost.ToString("n0");
        }
    }
}
