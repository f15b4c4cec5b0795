using System.Collections.Generic;

/// <summary>
/// Holds every achievement entry together with a version number, so the whole set serializes as one
/// object.
/// </summary>
[System.Serializable]
public class AchievementList
{
  public List<AchievementData> achievements;

  public int version;
}

[System.Serializable]
public class AchievementData
{
  //Achievement ID
  public string ID;

  //Achievement title
  public string Title;

  //Achievement description
  public string Description;

  //Achievement category
  public string Category;

  //No. of correct answers, no. of points, victory in a row, etc
  public int Goal;

  //No. of correct answers, no. of points, victory in a row, etc
  public int Progress;

  //If the player had claimed the rewards
  public int Claimed;

  //Regular (0) or Event mode (1)
  public int GameType;

  //List of rewards to give to the player
  public MissionReward[] Rewards;
}
