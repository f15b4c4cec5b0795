/// <summary>
/// The opponent's queued action, read by AIPlayer.UpdateGameState.
/// </summary>
public enum AIAction
{
    None,
    Think,
    Pick,
    Solve,
    Ngram,
    WordProbability,
    Remove
}
