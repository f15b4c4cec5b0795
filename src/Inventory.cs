/// <summary>
/// The player's balances, read and written in PlayerManager.Instance.playerData (which keeps them
/// in local prefs). Saving to the server stays with PlayfabManager.UpdatePlayerData.
/// </summary>
public class Inventory
{
    public static Inventory Instance { get; } = new Inventory();

    private static PlayerData Data { get { return PlayerManager.Instance.playerData; } }

    public int SavedGold
    {
        get { return (int)Data.Gold; }
        set { Data.Gold = value; }
    }

    public int SavedShield
    {
        get { return (int)Data.NumberOfShield; }
        set { Data.NumberOfShield = value; }
    }

    public int SavedTicket
    {
        get { return (int)Data.EventTickets; }
        set { Data.EventTickets = value; }
    }

    // The event's IQ (PlayerCampaignIQ).
    public int SavedIQ
    {
        get { return (int)Data.CampaignIQ; }
        set { Data.CampaignIQ = value; }
    }

    // The IQ of all events together (PlayerIQ).
    public int SavedOverallIQ
    {
        get { return (int)Data.IQ; }
        set { Data.IQ = value; }
    }

    public void AddShield(int amount)
    {
        SavedShield += amount;
    }
}
