using System.Collections;
using UnityEngine;
using PlayFab.ServerModels;

/// <summary>
/// The leaderboard panel's view: on opening and on its tabs, the ranked board that PlayfabManager.GetLeaderboard
/// answers through OnGetLeaderboardComplete, the player's rank from GetPlayerLeaderboardRank, and the archived
/// boards that GetArchivedLeaderboard leaves in PlayerManager.Leaderboards once the title data has come.
/// </summary>
public class LeaderboardView : MonoBehaviour
{
    public LeaderboardRow[] rows;
    public LeaderboardRow playerRow;

    void OnEnable()
    {
        PlayfabManager.OnGetLeaderboardComplete += Fill;
        ShowBoard("PlayerGold");
    }

    void OnDisable()
    {
        PlayfabManager.OnGetLeaderboardComplete -= Fill;
    }

    public void ShowBoard(string stat)
    {
        StopAllCoroutines();
        PlayerManager.Instance.playFab.GetLeaderboard(stat, 0, rows.Length);
        PlayerManager.Instance.playFab.GetPlayerLeaderboardRank(stat, entries =>
        {
            if (entries.Count > 0)
            {
                Set(playerRow, entries[0].Position + 1, entries[0].DisplayName, entries[0].StatValue.ToString("n0"));
            }
        });
    }

    public void ShowArchived(int index)
    {
        StopAllCoroutines();
        PlayerManager.Instance.playFab.GetArchivedLeaderboard(PlayerManager.Instance.playFab.campaignBoard);
        StartCoroutine(FillArchived(index));
    }

    // An archived board has come once it holds its time of creation.
    IEnumerator FillArchived(int index)
    {
        playerRow.gameObject.SetActive(false);
        for (int i = 0; i < rows.Length; i++)
        {
            Set(rows[i], 0, null, null);
        }
        yield return new WaitUntil(() => PlayerManager.Instance.Leaderboards[index].timeCreated != null);
        ScoreList board = PlayerManager.Instance.Leaderboards[index];
        for (int i = 0; i < rows.Length && i < board.playerScores.Count; i++)
        {
            Set(rows[i], i + 1, board.playerScores[i].Name, board.playerScores[i].Score);
        }
    }

    void Fill(GetLeaderboardResult result)
    {
        for (int i = 0; i < rows.Length; i++)
        {
            bool shown = i < result.Leaderboard.Count;
            Set(rows[i], shown ? result.Leaderboard[i].Position + 1 : 0, shown ? result.Leaderboard[i].DisplayName : null,
                shown ? result.Leaderboard[i].StatValue.ToString("n0") : null);
        }
    }

    static void Set(LeaderboardRow row, int rank, string name, string score)
    {
        row.gameObject.SetActive(score != null);
        row.rankingText.text = rank.ToString();
        row.nameText.text = name;
        row.scoreText.text = score;
    }
}
