/*
 * Serializable containers for a versioned list of word categories, each holding a name, an unlock
 * flag and an unlock price.
 */
using System.Collections.Generic;
using PlayFab.AdminModels;
using PlayFab.ClientModels;

[System.Serializable]
public class CategoryList
{
  public List<CategoryData> categories;

  public int version;
}

[System.Serializable]
public class CategoryData
{
  public string Name;

  public int Unlocked;

  //price to unlock category
  public int PurchaseCost;
}
