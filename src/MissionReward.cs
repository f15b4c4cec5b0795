/// <summary>
/// One reward of a mission: Name is "Coin", "Shield", "Ticket" or "IQ".
/// </summary>
[System.Serializable]
public class MissionReward
{
    public string Name;
    public int Amount;
}
