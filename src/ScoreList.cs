using System;
using System.Collections.Generic;

/// <summary>
/// An archived leaderboard. Sorting puts the newest timeCreated first; a board without a readable
/// time goes last.
/// </summary>
[Serializable]
public class ScoreList : IComparable<ScoreList>
{
    public List<ScoreData> playerScores = new List<ScoreData>();
    public string timeCreated;

    public int CompareTo(ScoreList other)
    {
        return Created(other).CompareTo(Created(this));
    }

    private static DateTime Created(ScoreList board)
    {
        DateTime time;
        if (board == null || !DateTime.TryParse(board.timeCreated, out time))
        {
            return DateTime.MinValue;
        }
        return time;
    }
}
