/// <summary>
/// The opponent's state: Idle, then Think, then Execute, then Idle again.
/// </summary>
public enum AIState
{
    Idle,
    Think,
    Execute
}
