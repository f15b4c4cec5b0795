/*
 * Holds one player's profile and game counters, and merges what PlayFab returns after login into
 * them. PlayerData keeps profile fields in memory, but its gold, tickets, shields, IQ scores and
 * timestamps have no fields and are read and written through PrefsManager keys. Constructing it
 * overwrites those keys with starting values. PlayerManager is a single persistent MonoBehaviour:
 * Awake loads the Mission and Categories text assets, subscribes to PlayfabManager's events and
 * then creates PlayerData. Its handlers copy server records into ObscuredPrefs and PlayerData and
 * re-raise login results as static events, and its static helpers parse and serialize achievement,
 * category and score JSON.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
	
// Object hold all the data of individual player and their current game status.
public class PlayerData {

	/// <summary>
	/// Profile fields held only in memory; several of them are refilled from parsed user data
	/// records at the end of PlayerManager.OnGetPlayerData.
	/// </summary>
	private string _playfabID;
	private string _name;
	private string _contactEmail;
	private PlayerGender _gender;
	private string _profilePicID;
    /// <summary>
    /// Starts from PlayerManager.startAdsQuota at construction; a later change to that static does
    /// not change an existing quota.
    /// </summary>
    private int _watchAdsQuota;
    private int _doubleUpQuota;
	private string _phoneNo;
    private string eventJson;
    private string versionNum;
    /// <summary>
    /// Used as an integer flag: the constructor sets 1, and a "NewlyCreatedAccount" user data
    /// record replaces it with its parsed value.
    /// </summary>
    private int _newlyCreatedAccount;
    private NewToEvent _newToEvent;

    AchievementList _achievementList;
    CategoryList _categoryList;
    /// <summary>
    /// Reads PlayerManager.Instance.categoryList, so the Categories asset must already be loaded;
    /// PlayerManager.Awake loads it before Init creates this object. Every construction also writes
    /// starting values over the stored counters (5000 gold, zero tickets, shields and IQ), so a new
    /// PlayerData wipes local progress until server data is merged again.
    /// </summary>
    public PlayerData () {
        _achievementList = new AchievementList();
        _categoryList = new CategoryList();
        _categoryList.categories = PlayerManager.getCategoryList(PlayerManager.Instance.categoryList.ToString());
        _categoryList.version = PlayerManager.getCategoryVersion(PlayerManager.Instance.categoryList.ToString());
		_playfabID = string.Empty;
		_name = string.Empty;
		_contactEmail = string.Empty;

        PrefsManager.UpdateInt("PlayerGold", 5000);
		PrefsManager.UpdateInt("PlayerEventTickets", 0);
        PrefsManager.UpdateInt("NumberOfShields", 0);
		PrefsManager.UpdateInt("PlayerIQ", 0);
        PrefsManager.UpdateInt("PlayerCampaignIQ", 0);
        // An unset date is stored as DateTime.MinValue in the current culture's text form, the
        // earliest possible time, so elapsed-time checks treat it as long past.
        PrefsManager.UpdateString("PlayerDailyBonusTime", new DateTime().ToString());
        PrefsManager.UpdateString("PlayerAdQuotaRefreshDate", new DateTime().ToString());
        PrefsManager.UpdateString("PlayerEventCalendarTime", new DateTime().ToString());
        PrefsManager.UpdateString("PlayerUltimateShieldPurchasedTime", new DateTime().ToString());
        // Seeds the stored category state with the full bundled JSON, so reads of
        // "CategoriesState" have a complete list before any server data arrives.
        PrefsManager.UpdateString("CategoriesState", PlayerManager.Instance.categoryList.ToString());
        _gender = PlayerGender.MALE;
        _profilePicID = "000";
        _watchAdsQuota = PlayerManager.startAdsQuota;   // Starting points
        _newlyCreatedAccount = 1;
        _phoneNo = string.Empty;
        _newToEvent = NewToEvent.TRUE;
	}

	public string PlayfabID{
		get{ return _playfabID; }
		set{ _playfabID = value; }
	}

	public PlayerGender Gender{
		get{ return _gender; }
		set{ _gender = value; }
	}

	public string ContactEmail{
		get{ return _contactEmail; }
		set{ _contactEmail = value; }
	}

	public string Name{
		get{ return _name; }
		set{ _name = value; }
	}

	public string ProfilePicID{
		get{ return _profilePicID; }
		set{ _profilePicID = value; }
	}

	public string PhoneNumber{
		get{ return _phoneNo; }
		set{ _phoneNo = value; }
	}

    public string EventJson {
        get { return eventJson; }
        set { eventJson = value; }
    }

    public string VersionNum {
        get { return versionNum; }
        set { versionNum = value; }
    }

    /// <summary>
    /// Negative or zero input is clamped: setting -2 stores 0. There is no upper bound.
    /// </summary>
    public int WatchAdsQuota{
        get{ return _watchAdsQuota; }
        set{ if (value <= 0)
                _watchAdsQuota = 0;

            else{
                _watchAdsQuota = value;
            }
        }
    }

    /// <summary>
    /// Same clamping as WatchAdsQuota; the constructor never sets this field, so it starts at 0.
    /// </summary>
    public int DoubleUpQuota{
        get{ return _doubleUpQuota; }
        set{
            if (value <= 0)
                _doubleUpQuota = 0;
            
            else
            {
                _doubleUpQuota = value;
            }
        }
    }

	/// <summary>
	/// No backing field: every get and set goes to PrefsManager, so the value persists between
	/// sessions and is shared by any PlayerData instance.
	/// </summary>
	public ObscuredInt Gold{
		get{ return PrefsManager.GetInt("PlayerGold"); }
		set{ PrefsManager.UpdateInt("PlayerGold", value); }
	}

	public ObscuredInt EventTickets{
		get{ return PrefsManager.GetInt("PlayerEventTickets"); }
		set{ PrefsManager.UpdateInt("PlayerEventTickets", value); }
	}

	public ObscuredInt NumberOfShield{
		get{ return PrefsManager.GetInt("NumberOfShields"); }
		set{ PrefsManager.UpdateInt("NumberOfShields", value); }
	}

	public ObscuredInt IQ{
		get{ return PrefsManager.GetInt("PlayerIQ"); }
		set{ PrefsManager.UpdateInt("PlayerIQ", value); }
	}

	public ObscuredInt CampaignIQ{
		get{ return PrefsManager.GetInt("PlayerCampaignIQ"); }
		set{ PrefsManager.UpdateInt("PlayerCampaignIQ", value); }
	}

	public NewToEvent NewToEventMode{
		get{ return _newToEvent; }
		set{ _newToEvent = value; }
	}

    public int NewlyCreatedAccount{
        get{ return _newlyCreatedAccount; }
        set{ _newlyCreatedAccount = value; }
    }

	/// <summary>
	/// Times are kept as text in storage; callers parse them back into DateTime.
	/// </summary>
	public ObscuredString DailyBonusTime{
		get{ return PrefsManager.GetString("PlayerDailyBonusTime"); }
		set{ PrefsManager.UpdateString("PlayerDailyBonusTime", value); }
	}

    public ObscuredString AdQuotaRefreshDate{
        get { return PrefsManager.GetString("PlayerAdQuotaRefreshDate"); }
        set { PrefsManager.UpdateString("PlayerAdQuotaRefreshDate", value); }
    }

    public ObscuredString EventCalendarTime {
        get { return PrefsManager.GetString("PlayerEventCalendarTime"); }
        set { PrefsManager.UpdateString("PlayerEventCalendarTime", value); }
    }
    public ObscuredString UltimateShieldPurchasedTime {
        get { return PrefsManager.GetString("PlayerUltimateShieldPurchasedTime"); }
        set { PrefsManager.UpdateString("PlayerUltimateShieldPurchasedTime", value); }
    }
    /// <summary>
    /// Active while no more than 24 hours have passed between the stored purchase time and
    /// PlayfabManager.GetTime(). Purchase at 10:00 and a check at 09:00 the next day gives 23
    /// hours, so the shield is active; the default MinValue gives a huge span, so it is inactive.
    /// Text that does not parse makes DateTime.Parse throw a FormatException.
    /// </summary>
    public ObscuredBool UltimateShieldActivated {
        get {
            if (PlayfabManager.GetTime().Subtract(DateTime.Parse(PrefsManager.GetString("PlayerUltimateShieldPurchasedTime"))).TotalHours <= 24)
                return true;
            else
                return false;
        }
    }

    public AchievementList AchievementList {
        get { return _achievementList; }
        set { _achievementList = value; }
    }
    public CategoryList CategoryList {
        get { return _categoryList; }
        set { _categoryList = value; }
    }
}

[RequireComponent(typeof(PlayfabManager))]
public class PlayerManager : MonoBehaviour {

    private static PlayerManager _instance;
    [HideInInspector]
    public PlayfabManager playFab;
    public PlayerData playerData;
    /// <summary>
    /// Shared by all code: default 3, rewritten from the CampaignIQ statistic, and read by the
    /// PlayerData constructor.
    /// </summary>
    public static int startAdsQuota = 3;
    public ScoreList Leaderboard1;
    public ScoreList Leaderboard2;
    public ScoreList Leaderboard3;
    public ScoreList Leaderboard4;
    public ScoreList[] Leaderboards = new ScoreList[4];
    [HideInInspector]
	public TextAsset achieveList;
    [HideInInspector]
    public TextAsset categoryList;

    /// <summary>
    /// Static, so listeners can subscribe without holding the instance; raised from
    /// PlayfabManager's own instance events.
    /// </summary>
    public static event Action<LoginType> OnLoginPlayFabCompleted;
    public static event Action<LoginType> OnLoginPlayFabFailed;

    
    /// <summary>
    /// On first access, looks up a PlayerManager in the scene and asks Unity to keep it across
    /// scene loads. It returns null if none exists.
    /// </summary>
    public static PlayerManager Instance{
		get{
                if (_instance == null)
                {
				_instance = FindObjectOfType<PlayerManager> ();
				if (_instance)
                    DontDestroyOnLoad(_instance);
			}
			return _instance;
		}
	}

	/// <summary>
	/// The assets are loaded before Init because the PlayerData constructor reads categoryList
	/// through Instance.
	/// </summary>
	void Awake(){
        achieveList = Resources.Load ("Mission") as TextAsset;
        categoryList = Resources.Load("Categories") as TextAsset;

        // The first instance wires up the callbacks, and any later duplicate destroys its own
        // GameObject so only one set of handlers exists.
        // Instance may already have found this object before its Awake.
        if (_instance == null || this == _instance) {
			// Runs the lookup so the kept instance is recorded and marked persistent before Init.
			_instance = Instance;
			Init ();
		} else if (this != _instance) {
			Destroy (gameObject);
		}
    }
		
	/// <summary>
	/// PlayfabManager is guaranteed on this GameObject by RequireComponent. Handlers are subscribed
	/// before PlayerData is created.
	/// </summary>
	void Init(){
        playFab = GetComponent<PlayfabManager>();
		playFab.OnGetUserData += OnGetPlayerData;
		playFab.OnGetUserStatistic += OnGetPlayerStatistic;
        playFab.OnLoginPlayFabCompleted += OnLoginPlayFabCompletedCallback;
        playFab.OnLoginPlayFabFailed += OnLoginPlayFabFailedCallback;
        playerData = new PlayerData();
	}

    #region PlayFab Callback Methods
	/// <summary>
	/// Counters and timestamps are written with SetRawValue under the same keys PrefsManager reads,
	/// so PlayerData's properties see them straight away. The values are used as-is, matching the
	/// raw form that getAchievementString and getCategoriesString return. A missing key leaves the
	/// local value unchanged. Profile records are applied last, and non-numeric text in a numeric
	/// record makes int.Parse throw.
	/// </summary>
	void OnGetPlayerData(Dictionary<string, UserDataRecord> data){
		Debug.Log ("OnGetPlayerData");

        // Set back Facebook ID
        if (FacebookManager.Instance.fbLoggedIn && !data.TryGetValue("FacebookID", out UserDataRecord newName))
        {
            Dictionary<string, string> FBData = new Dictionary<string, string>
                {
                    {"FacebookID", FacebookManager.Instance.profileID }
                };
            var request = new UpdateUserDataRequest
            {
                Data = FBData,
                Permission = UserDataPermission.Public
            };
            PlayFabClientAPI.UpdateUserData(request, userDataResult =>
            {

            }, error =>
            {
                Debug.Log("UpdateUserDataError: " + error.ErrorMessage);
            });
        }

        // TryGetValue leaves the record null when a key is missing; the null checks at the end of
        // this method rely on that.
        data.TryGetValue("PlayerProfilePicID", out UserDataRecord profilePicID);
        data.TryGetValue("PlayerGender", out UserDataRecord gender);
        data.TryGetValue("NewToEvent", out UserDataRecord newToEventMode);
        data.TryGetValue("PlayerPhoneNum", out UserDataRecord phoneNumber);
        data.TryGetValue("WatchAdsQuota", out UserDataRecord watchAdsQuota);
        data.TryGetValue("DoubleUpQuota", out UserDataRecord doubleUpQuota);
        data.TryGetValue("ContactEmail", out UserDataRecord contactEmail);
        data.TryGetValue("NewlyCreatedAccount", out UserDataRecord isNewlyCreated);

		if (data.TryGetValue ("NumberOfShields", out UserDataRecord numberOfShields))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("NumberOfShields", numberOfShields.Value);
        }

        if (data.TryGetValue("PlayerEventTickets", out UserDataRecord tickets)){
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("PlayerEventTickets", tickets.Value);

        }
        if (data.TryGetValue("Achievements", out UserDataRecord achievementList))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("Achievements", achievementList.Value);
            // Parsed by reading back through PrefsManager, so the decoded JSON is parsed, not the
            // raw stored form.
            playerData.AchievementList.achievements = getAchievementList(PrefsManager.GetString("Achievements"));
            playerData.AchievementList.version = getAchieveVersion(PrefsManager.GetString("Achievements"));
        }

        // The bundled list is parsed first so its version can be compared with the saved state.
        if (data.TryGetValue("CategoriesState", out UserDataRecord categoryState))
        {
            CategoryList offlineData = new CategoryList();
            offlineData.version = getCategoryVersion(categoryList.ToString());
            offlineData.categories = getCategoryList(categoryList.ToString());
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("CategoriesState", categoryState.Value);
            // If reading the key back yields an empty string, the bundled JSON is used instead so
            // the parsing below has data.
            if (PrefsManager.GetString("CategoriesState") == string.Empty)
                PrefsManager.UpdateString("CategoriesState", categoryList.ToString());
            playerData.CategoryList.categories = getCategoryList(PrefsManager.GetString("CategoriesState"));
            playerData.CategoryList.version = getCategoryVersion(PrefsManager.GetString("CategoriesState"));

            // When the bundled version is newer, saved Unlocked and PurchaseCost values are copied
            // onto bundled categories with the same Name. For example, with bundle version 3 (A,
            // B, C) and saved version 2 (A unlocked, B locked): A and B keep their saved state, C
            // keeps bundle defaults, and categories only in the save are dropped. The merged list
            // is then stored and uploaded.
            if (offlineData.version > playerData.CategoryList.version)
            {
                foreach (CategoryData onlineCat in playerData.CategoryList.categories)
                {
                    foreach (CategoryData offlineCat in offlineData.categories)
                    {
                        if (onlineCat.Name == offlineCat.Name)
                        {
                            offlineCat.Unlocked = onlineCat.Unlocked;
                            offlineCat.PurchaseCost = onlineCat.PurchaseCost;
                        }   
                    }
                }
                playerData.CategoryList = offlineData;
                // getCategoriesString stores the merged JSON locally and returns its raw stored
                // form for the upload.
                playFab.UpdatePlayerJson("CategoriesState", getCategoriesString());
            }
        }

        if (data.TryGetValue("PlayerDailyBonusTime", out UserDataRecord dailyBonusTime))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("PlayerDailyBonusTime", dailyBonusTime.Value);
        }

        if (data.TryGetValue("PlayerAdQuotaRefreshDate", out UserDataRecord adQuotaRefreshDate))
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("PlayerAdQuotaRefreshDate", adQuotaRefreshDate.Value);

        if (data.TryGetValue("PlayerUltimateShieldPurchasedTime", out UserDataRecord ultimateShieldPurchasedTime))
        {
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("PlayerUltimateShieldPurchasedTime", ultimateShieldPurchasedTime.Value);
            DateTime shieldTime = new DateTime();
            // Text that does not parse leaves shieldTime at DateTime.MinValue, which is written
            // back. UltimateShieldActivated then parses it and reports the shield inactive.
            if (!(DateTime.TryParse((string)Instance.playerData.UltimateShieldPurchasedTime, out shieldTime)))
                Instance.playerData.UltimateShieldPurchasedTime = shieldTime.ToString();
        }

        if (data.TryGetValue("PlayerEventCalendarTime", out UserDataRecord eventCalendarTime))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetRawValue("PlayerEventCalendarTime", eventCalendarTime.Value);
        }

        if (profilePicID != null)
            playerData.ProfilePicID = profilePicID.Value;

        if (gender != null)
			playerData.Gender = (PlayerGender)int.Parse (gender.Value);

        if (newToEventMode != null)
            playerData.NewToEventMode = (NewToEvent)int.Parse(newToEventMode.Value);

        if (phoneNumber != null)
            playerData.PhoneNumber = phoneNumber.Value;

        if (watchAdsQuota != null)
            playerData.WatchAdsQuota = int.Parse(watchAdsQuota.Value);

        if (doubleUpQuota != null)
            playerData.DoubleUpQuota = int.Parse(doubleUpQuota.Value);

        if (contactEmail != null)
            playerData.ContactEmail = contactEmail.Value;

        if (isNewlyCreated != null)
            playerData.NewlyCreatedAccount = int.Parse(isNewlyCreated.Value);
    }

    // Get back json for achievements
    public static List<AchievementData> getAchievementList(string _missionList) {
		List<AchievementData> _temp = null;
		var json = _missionList;
		AchievementList mlist = JsonUtility.FromJson<AchievementList> (json);
		_temp = mlist.achievements;
		return _temp;
	}

    public static List<ScoreData> getScoresList(string _scoreList)
    {
        List<ScoreData> _temp = null;
        var json = _scoreList;
        ScoreList slist = JsonUtility.FromJson<ScoreList>(json);
        _temp = slist.playerScores;
        return _temp;
    }

    // Get back category list
    public static List<CategoryData> getCategoryList(string _categoryList) {
        List<CategoryData> _temp = null;
        var json = _categoryList;
        CategoryList clist = JsonUtility.FromJson<CategoryList>(json);
        _temp = clist.categories;
        return _temp;
    }

    /// <summary>
    /// Deserializes a ScoreList only to read its timeCreated field.
    /// </summary>
    public static string getScoreTime(string _timeCreated)
    {
        string temp = null;
        var json = _timeCreated;
        ScoreList slist = JsonUtility.FromJson<ScoreList>(json);
        temp = slist.timeCreated;
        return temp;
    }

    // Write Json that update achievement status 
    public static ObscuredString getAchievementString() {
        ObscuredString temp = null;
        var fileUpdateString = (ObscuredString)JsonUtility.ToJson(Instance.playerData.AchievementList);
        Debug.LogWarning("AchieveString =" + fileUpdateString);
        temp = fileUpdateString;
        PrefsManager.UpdateString("Achievements", temp);
        return (ObscuredString) CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("Achievements");
    }

    /// <summary>
    /// Same as getAchievementString for the category list under "CategoriesState"; OnGetPlayerData
    /// uploads its result.
    /// </summary>
    public static ObscuredString getCategoriesString()
    {
        ObscuredString temp = null;
        var fileUpdateString = (ObscuredString)JsonUtility.ToJson(Instance.playerData.CategoryList);
        Debug.LogWarning("Category String = " + fileUpdateString);
        temp = fileUpdateString;
        PrefsManager.UpdateString("CategoriesState", temp);
        return (ObscuredString)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("CategoriesState");
    }

    // Get Version
    public static int getCategoryVersion(string _versionNum) {
        ObscuredInt _temp = 0;
        CategoryList clist = JsonUtility.FromJson<CategoryList>(_versionNum);
        _temp = clist.version;
        return _temp;
    }

    public static int getAchieveVersion(string _versionNum)
    {
        ObscuredInt _temp = 0;
        AchievementList alist = JsonUtility.FromJson<AchievementList>(_versionNum);
        _temp = alist.version;
        return _temp;
    }

    /// <summary>
    /// Statistic names not listed are ignored. CampaignIQ also sets the starting ad quota by tier:
    /// below 500000 gives 8, below 2000000 gives 5, below 3000000 gives 3, otherwise 2. For
    /// example, 1200000 gives 5. This only affects a PlayerData created afterwards.
    /// </summary>
    void OnGetPlayerStatistic(List<StatisticValue> playerStat){
		Debug.Log ("OnGetPlayerStatistic");
		foreach (var eachStat in playerStat) {
			switch(eachStat.StatisticName){
			    case "PlayerGold":
				    playerData.Gold = eachStat.Value;
				    break;
			    case "PlayerIQ":
                    playerData.IQ = eachStat.Value;
                    break;
                case "PlayerCampaignIQ":
                    playerData.CampaignIQ = eachStat.Value;
                    if (eachStat.Value < 500000)
                        startAdsQuota = 8;
                    else if (eachStat.Value < 2000000)
                        startAdsQuota = 5;
                    else if (eachStat.Value < 3000000)
                        startAdsQuota = 3;
                    else
                        startAdsQuota = 2;
                    Debug.Log("watch ads: " + startAdsQuota);
                    break;
            }
		}
    }

    /// <summary>
    /// With no subscribers the login result is dropped.
    /// </summary>
    void OnLoginPlayFabCompletedCallback(LoginType loginType){
        if (OnLoginPlayFabCompleted != null)
            OnLoginPlayFabCompleted(loginType);
    }

    void OnLoginPlayFabFailedCallback(LoginType loginType){
        if (OnLoginPlayFabFailed != null)
            OnLoginPlayFabFailed(loginType);
    }
    #endregion

	// For reset statistic to re-login
    public void ResetPlayerData(){
        if (_instance != null && playerData != null){
            playerData = null;
            playerData = new PlayerData();
        }
    }
}
