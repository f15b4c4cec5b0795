using UnityEngine.UI;

/// <summary>
/// Who is on turn in the gameplay scene. Index 0 is the player and index 1 the opponent in both
/// arrays; RevampedGameManager fills them when the scene starts and AIManager names the opponent.
/// </summary>
public static class RevampedPlayer
{
    public static string[] allPlayersName = new string[2];
    public static Text[] allPlayersScore = new Text[2];
    public static int currentPlayer;
    public static int previousPlayer;
    public static bool currentProcess;

    public static void ResetVariable()
    {
        currentPlayer = PlayerType.Player;
        previousPlayer = PlayerType.Player;
        currentProcess = false;
    }
}
