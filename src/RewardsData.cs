using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily reel's rewards, kept as an asset.
/// </summary>
public class RewardsData : ScriptableObject
{
    public List<Reward> rewardsList = new List<Reward>();

    [System.Serializable]
    public class Reward
    {
        public int id;
    }
}
