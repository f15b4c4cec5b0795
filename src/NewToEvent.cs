/// <summary>
/// Whether the player has yet to see the event mode; saved as its int value under "NewToEvent".
/// </summary>
public enum NewToEvent
{
    TRUE,
    FALSE
}
