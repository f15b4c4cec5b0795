/// <summary>
/// Sides of a round as ints, since RevampedPlayer.currentPlayer indexes the name and score arrays.
/// </summary>
public static class PlayerType
{
    public const int Player = 0;
    public const int Enemy = 1;
}
