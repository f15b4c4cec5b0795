using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The round's category and the amounts that follow from it. categoryIndex is the category's place
/// in the player's CategoryList, from 1 (1 for a category not in it, such as the event's), and every
/// amount rises with it.
/// </summary>
public static class Category
{
    public static string category;
    public static int gameType;
    public static int wordDifficulty;
    public static float difficultyBonus;

    public static int categoryIndex
    {
        get
        {
            if (PlayerManager.Instance == null || PlayerManager.Instance.playerData == null
                || PlayerManager.Instance.playerData.CategoryList.categories == null)
            {
                return 1;
            }
            List<CategoryData> categories = PlayerManager.Instance.playerData.CategoryList.categories;
            for (int i = 0; i < categories.Count; i++)
            {
                if (categories[i].Name == category)
                {
                    return i + 1;
                }
            }
            return 1;
        }
    }

    // AIManager reads 1 to 5.
    public static int categoryDifficulty { get { return Mathf.Clamp(categoryIndex, 1, 5); } }

    public static int vowelGoldRequired { get { return 250 * categoryIndex; } }
    public static int winScore { get { return 1000 * categoryIndex; } }
    public static int jackpotScore { get { return 5000 * categoryIndex; } }
    public static int loseScore { get { return 500 * categoryIndex; } }
}
