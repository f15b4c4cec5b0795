/*
 * Builds the on-screen list of missions from the player's achievement records, shows each one's
 * progress and claim state, and lets the player redeem finished ones for rewards. All lookups go
 * through the shared achievement list on PlayerManager.Instance.playerData, searched by ID.
 * Progress events reach the backend through the static UpdateMission; redeeming marks the record
 * claimed, credits the Inventory, refreshes whichever scene's info panel is active, then pushes
 * the inventory totals to PlayFab. A static table of Mission definitions with their rewards is
 * also held here. Reward names are matched as plain strings in both FindSprite and RedeemReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionCenter : MonoBehaviour
{

    /// <summary>
    /// Row prefab, cloned once per listed achievement; it must have a Button and children named
    /// NameText, DescriptionText, ProgressText and RewardImage, and RewardImage must contain
    /// ClaimedImage and a Text.
    /// </summary>
    public GameObject missionObject;

    /// <summary>
    /// Indexed by FindSprite in a fixed order, Ticket, Coin, Shield, IQ, so it needs at least four
    /// entries in that order.
    /// </summary>
    public Sprite[] rewardSprites;

    /// <summary>
    /// One reward entry; name is one of the strings matched in FindSprite and RedeemReward, such as
    /// "Coin" or "IQ".
    /// </summary>
    public struct Reward
    {
        public string name;
        public int amount;

        public Reward(string name, int amount)
        {
            this.name = name;
            this.amount = amount;
        }
    }
    /// <summary>
    /// type takes 0, 1 or -1 in the table below; UpdateMission treats an achievement GameType of -1
    /// as matching any game type.
    /// </summary>
    public struct Mission
    {
        public string id;
        public string title;
        public string description;
        public string key;
        public int goal;
        public int type;
        public Reward[] rewards;

        public Mission(string id, string title, string description, string key, int goal, int type, params Reward[] rewards)
        {
            this.id = id;
            this.title = title;
            this.description = description;
            this.key = key;
            this.goal = goal;
            this.type = type;
            this.rewards = rewards;
        }

        /// <summary>
        /// Shorter form for missions with no title or description; it fixes type at 1.
        /// </summary>
        public Mission(string id, string key, int goal, params Reward[] rewards)
        {
            this.id = id;
            this.title = string.Empty;
            this.description = string.Empty;
            this.key = key;
            this.goal = goal;
            this.type = 1;
            this.rewards = rewards;
        }
    }
    /// <summary>
    /// Several entries share a key, e.g. three "MissionInvites" missions with goals 10, 20 and 50,
    /// so one progress event can advance a whole tier chain at once.
    /// </summary>
    public static Mission[] missions = new Mission[]
    {
        new Mission("M019", "Jutawan 1", "Menang 5 kali dalam Karnival Roda Kaya", "MissionWins", 5, 0, new Reward("Coin", 1000)),
        new Mission("M020", "Jutawan 2", "Menang 25 kali dalam Karnival Roda Kaya", "MissionWins", 25, 0, new Reward("Coin", 2500)),
        new Mission("M021", "Jutawan 3", "Menang 100 kali dalam Karnival Roda Kaya", "MissionWins", 100, 0,new Reward("Coin", 10000)),

        new Mission("M022", "Raja Roda Kaya 1", "Main 20 pusingan dalam Karnival Roda Kaya", "MissionPlays", 20, 0, new Reward("Coin", 2000)),
        new Mission("M023", "Raja Roda Kaya 2", "Main 50 pusingan dalam Karnival Roda Kaya", "MissionPlays", 50, 0, new Reward("Coin", 5000)),
        new Mission("M024", "Raja Roda Kaya 3", "Main 100 pusingan dalam Karnival Roda Kaya", "MissionPlays", 100, 0, new Reward("Coin", 10000)),

        new Mission("M001", "Ilmuwan 1", "Menang 5 kali dalam Karnival Roda Pintar", "MissionWins", 5, 1, new Reward("IQ", 1000)),
        new Mission("M002", "Ilmuwan 2", "Menang 25 kali dalam Karnival Roda Pintar", "MissionWins", 25, 1, new Reward("IQ", 2500)),
        new Mission("M003", "Ilmuwan 3", "Menang 100 kali dalam Karnival Roda Pintar", "MissionWins", 100, 1,new Reward("IQ", 10000)),

        new Mission("M004", "Jurugambar", "Kongsi 1 screenshot dengan kawan-kawan anda","MissionScreenshots", 1, -1,new Reward("Ticket", 10)),
        new Mission("M005", "Rumah Terbuka 1", "Jemput 10 kawan ke permainan ini","MissionInvites", 10, -1, new Reward("Shield", 1)),
        new Mission("M006", "Rumah Terbuka 2", "Jemput 20 kawan ke permainan ini","MissionInvites", 20, -1,new Reward("Shield", 1)),
        new Mission("M025", "Rumah Terbuka 3", "Jemput 50 kawan ke permainan ini","MissionInvites", 50, -1,new Reward("Shield", 3)),

        new Mission("M007", "Putar Halim", "Putar roda 50 kali", "MissionSpins", 50, -1, new Reward("Coin", 1000)),
        new Mission("M008", "Kamus Dewan", "Terus selesaikan 5 perkataan", "MissionSolve", 5, -1,new Reward("Coin", 1000)),

        new Mission("M009", "Masa Seronok", "Main 5 bonus mini game dalam Karnival Roda Pintar","MissionMini", 5,  1, new Reward("Coin", 5000)),
        new Mission("M010", "Musim Durian", "Dapat Durian Runtuh dalam Karnival Roda Pintar","MissionJackpot", 1, 1, new Reward("IQ", 5000)),

        new Mission("M011", "Nasib Malang", "Muflis 5 kali","MissionBankrupt", 5, -1, new Reward("Shield", 1)),
        new Mission("M012", "Jangan hilang Harapan!", "Kalah 10 kali", "MissionLoses", 10, -1, new Reward("Ticket", 10)),
        new Mission("M013", "Vokalis", "Beli 10 vokal", "MissionVowels", 10, -1, new Reward("Ticket", 5)),

        new Mission("M014", "Raja Roda Pintar 1", "Main 20 pusingan dalam Karnival Roda Pintar", "MissionPlays", 20, 1, new Reward("IQ", 2000)),
        new Mission("M015", "Raja Roda Pintar 2", "Main 50 pusingan dalam Karnival Roda Pintar","MissionPlays", 50, 1, new Reward("IQ", 5000)),
        new Mission("M016", "Raja Roda Pintar 3", "Main 100 pusingan dalam Karnival Roda Pintar","MissionPlays", 100, 1, new Reward("IQ", 10000)),

        new Mission("M018", "Suka Hati", "Suka halaman FB Roda Fantasi Hiburan","MissionLikes", 1, -1, new Reward("Shield", 1)),
    };

    /// <summary>
    /// Rebuilds the list from scratch each call, so it reflects the latest progress and claim
    /// flags.
    /// </summary>
    public void CreateMissionList()
    {
        //clear list
        for (int i = 0; i < transform.childCount; i++)
        Destroy(transform.GetChild(i).gameObject);

        for (int i = 0; i < PlayerManager.Instance.playerData.AchievementList.achievements.Count; i++)
        {
            //daily reward is not a mission
            if (PlayerManager.Instance.playerData.AchievementList.achievements[i].ID == "ED001")  
                continue;
            // Rewards[0] is read below, so each listed achievement needs at least one reward; only
            // the first one is displayed, though RedeemReward credits all of them.
            AchievementData data = PlayerManager.Instance.playerData.AchievementList.achievements[i];
            GameObject missionInstance = Instantiate(missionObject);

            Image rewardImage = missionInstance.transform.Find("RewardImage").GetComponent<Image>();

            missionInstance.transform.Find("NameText").GetComponent<Text>().text = data.Title;
            missionInstance.transform.Find("DescriptionText").GetComponent<Text>().text = data.Description;
        
            rewardImage.sprite = FindSprite(data.Rewards[0].Name);
            rewardImage.GetComponentInChildren<Text>().text = data.Rewards[0].Amount.ToString("n0");
            float progress = GetCurrentProgress(data.ID);
            // Clamping makes an over-count behave like an exact finish, e.g. progress 30 with goal
            // 25 becomes 25 and takes the "Tebus" branch.
            if (progress > data.Goal) { progress = data.Goal; }
            if (progress == data.Goal)
            {
                // A Claimed value of 0 means not yet redeemed; IsClaimed returns -1 only when the
                // ID is absent, which cannot happen for an ID taken from the list itself.
                if(IsClaimed(data.ID) == 0)
                { 
                    missionInstance.transform.Find("ProgressText").GetComponent<Text>().text = "Tebus";
                    // ClaimedImage stays visible only for rows that are finished and already
                    // claimed.
                    rewardImage.transform.Find("ClaimedImage").gameObject.SetActive(false);
                }
                else
                {
                    missionInstance.transform.Find("ProgressText").GetComponent<Text>().text = "Ditebus";
                }
            }
            else
            {
                missionInstance.transform.Find("ProgressText").GetComponent<Text>().text = progress + "/" + data.Goal.ToString();
                rewardImage.transform.Find("ClaimedImage").gameObject.SetActive(false);
            }
            Button button = missionInstance.GetComponent<Button>();
            // After clamping, progress >= Goal holds only when the two are equal, so just
            // unclaimed finished rows get a click handler.
            if (IsClaimed(data.ID) == 0 && progress >= data.Goal)
            {
                // The lambda captures this iteration's locals, so each button redeems and updates
                // its own row.
                string targetId = data.ID;
                button.onClick.AddListener(() =>
                {
                    RedeemReward(targetId);
                    rewardImage.transform.Find("ClaimedImage").gameObject.SetActive(true);
                    missionInstance.transform.Find("ProgressText").GetComponent<Text>().text = "Ditebus";
                    SoundManager.instance.PlaySFX("Reward");
                    // Disabling the button after one click keeps the same reward from being
                    // redeemed twice from this row.
                    button.interactable = false;
                });
            }
            else
                button.interactable = false;

            //add mission row
            missionInstance.transform.SetParent(transform, false);
        }
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Records progress of the given kind, key, by amount on every matching unfinished achievement
    /// in a single backend call.
    /// </summary>
    public static void UpdateMission(string key, int amount)
    {
        string eventIds = string.Empty;
        foreach (AchievementData achievementData in PlayerManager.Instance.playerData.AchievementList.achievements)
        {
            // Achievements already at their goal are skipped, so finished missions stop counting.
            if (achievementData.Category == key && GetCurrentProgress(achievementData.ID) < achievementData.Goal)
            {
                if (achievementData.GameType == -1 || achievementData.GameType == Category.gameType)
                {
                    // The IDs form a comma-separated string with a trailing comma; two matches
                    // give "M001,M014,".
                    eventIds += achievementData.ID + ",";
                }
            }
        }
        if (eventIds != string.Empty)
        {
            PlayerManager.Instance.playFab.UpdatePlayerAchievements(eventIds, amount);
        }
    }
    /// <summary>
    /// Linear search by ID; returns -1 when no achievement has that ID.
    /// </summary>
    public static int GetCurrentProgress(string id)
    {
        foreach (AchievementData achievementData in PlayerManager.Instance.playerData.AchievementList.achievements)
        {
            if (achievementData.ID == id)
            {
                return achievementData.Progress;
            }
        }
        return -1;
    }
    public static int IsClaimed(string id)
    {
        foreach (AchievementData achievementData in PlayerManager.Instance.playerData.AchievementList.achievements)
        {
            if (achievementData.ID == id)
            {
                return achievementData.Claimed;
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns false both for unfinished achievements and for IDs that are not in the list.
    /// </summary>
    public static bool IsCompleted(string id)
    {
        foreach (AchievementData achievementData in PlayerManager.Instance.playerData.AchievementList.achievements)
        {
            if (achievementData.ID == id)
            {
                if (GetCurrentProgress(achievementData.ID) < achievementData.Goal)
                { return false; }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Marks the achievement claimed on the backend, credits each of its rewards to the Inventory,
    /// refreshes the active scene's display and then saves the inventory totals.
    /// </summary>
    public void RedeemReward(string id)
    {
        foreach(AchievementData achievementData in PlayerManager.Instance.playerData.AchievementList.achievements)
        {
            if(achievementData.ID == id)
            {
                PlayerManager.Instance.playFab.UpdatePlayerAchievements(achievementData.ID, 0, 1);
                for (int i = 0; i < achievementData.Rewards.Length; i++)
                {
                    // Reward names are compared exactly; an unknown name is only logged and
                    // credits nothing.
                    switch (achievementData.Rewards[i].Name)
                    {
                        case "Ticket": Inventory.Instance.SavedTicket += achievementData.Rewards[i].Amount; break;
                        case "Coin": Inventory.Instance.SavedGold += achievementData.Rewards[i].Amount; break;
                        case "Shield": Inventory.Instance.SavedShield += achievementData.Rewards[i].Amount; break;
                        case "IQ":
                            // IQ rewards raise both the spendable IQ and the overall IQ total.
                            Inventory.Instance.SavedIQ += achievementData.Rewards[i].Amount;
                            Inventory.Instance.SavedOverallIQ += achievementData.Rewards[i].Amount;
                            break;
                        default: Debug.Log("Not a valid reward"); break;
                    }
                }
                // IDs are expected to be unique, so the search stops at the first match.
                break;
            }         
        }
        
        // Only these two scenes get an immediate text refresh; in any other scene the new totals
        // are saved but not redrawn here.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "EventScene")
        {
            EventManager.instance.UpdateText();
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameModeScene")
        {
            GameModeManager.instance.updateInfo();
        }
        // Sends the current gold, shield, IQ and ticket totals with the current campaign; the two
        // callbacks show the connected or disconnected popup depending on the save result.
        PlayerManager.Instance.playFab.UpdatePlayerData((int)Inventory.Instance.SavedGold, (int)Inventory.Instance.SavedShield, (int)Inventory.Instance.SavedIQ, null, (int)Inventory.Instance.SavedTicket, EventTimer.currentCampaign, () =>
        {
            PopUpManager.Instance.connected();
        }, () =>
        {
            PopUpManager.Instance.disconnected();
        });
    }
    /// <summary>
    /// Maps a reward name to its icon by fixed index into rewardSprites; an unknown name logs a
    /// message and yields null, which leaves the reward image without a sprite.
    /// </summary>
    Sprite FindSprite(string name)
    {
        switch (name)
        {
            case "Ticket": return rewardSprites[0];
            case "Coin": return rewardSprites[1];
            case "Shield": return rewardSprites[2];
            case "IQ": return rewardSprites[3];
            default: Debug.Log("Not a valid reward"); break;
        }
        return null;
    }
}
