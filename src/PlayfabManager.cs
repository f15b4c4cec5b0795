/*
 * Wraps PlayFab client calls for a Unity game: logging in by Android device id, Facebook token or
 * email; registering an email account; writing player data and statistics; reading leaderboards
 * and title data; and fetching server time. Every login path ends in OnLoginComplete or
 * OnLoginError, and both feed TriggerLoginEvent, which raises the completed or failed event. For a
 * new account, OnLoginComplete first writes starting user data, then statistics, then the server
 * time, and reports failure if any step fails. For an existing account, it passes the payload to
 * listeners and then fetches the time. LoginManager.loginType is set before each login request and
 * read in the callbacks, and most update methods change PlayerManager.Instance.playerData locally
 * before sending the matching values to PlayFab.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using PlayFab;
using StatisticUpdate = PlayFab.ClientModels.StatisticUpdate;
using UpdatePlayerStatisticsResult = PlayFab.ClientModels.UpdatePlayerStatisticsResult;
using GetLeaderboardResult = PlayFab.ServerModels.GetLeaderboardResult;

public class PlayfabManager : MonoBehaviour 
{
	/// <summary>
	/// Sent as TitleId in login, register and recovery requests; guest and Facebook login also copy
	/// it into PlayFabSettings.TitleId before calling.
	/// </summary>
	public string playFabGameID;
	[HideInInspector]
	public List<string> campaignBoard = new List<string>{"CampaignLeaderboard1", "CampaignLeaderboard2"};
	/// <summary>
	/// Replaced by GetArchivedLeaderboard with a two-element list that holds the same ScoreList
	/// objects as PlayerManager.Instance.Leaderboards, indexed in step with the keys passed there.
	/// </summary>
	public List<ScoreList> boardList = new List<ScoreList>();

	/// <summary>
	/// Shared statistics buffer that UpdatePlayerCategories clears and refills; UpdatePlayerData
	/// declares a local list of the same name that hides this field.
	/// </summary>
	private List<StatisticUpdate> tempData = new List<StatisticUpdate>();

    #region Login Handler
    public static string playerPlayfabID = string.Empty;    // Store playfab ID
    public static DateTime cachedServerTime;                // Stores the most recent time retrieved via GetTime that may be used while offline

    /// <summary>
    /// Raised by TriggerLoginEvent with the value of LoginManager.loginType at the moment it fires,
    /// after the server time has been cached.
    /// </summary>
    public event Action<LoginType> OnLoginPlayFabCompleted;
    public event Action<LoginType> OnLoginPlayFabFailed;
    /// <summary>
    /// Receives the user data dictionary from the login payload for existing accounts only; the
    /// new-account path writes data instead and does not raise it.
    /// </summary>
    public event Action<Dictionary<string, UserDataRecord>> OnGetUserData;
    /// <summary>
    /// Receives the player statistics list from the same payload, under the same condition as
    /// OnGetUserData.
    /// </summary>
    public event Action<List<StatisticValue>> OnGetUserStatistic;

    #region Login
    /// <summary>
    /// Login with guest
    /// </summary>
    public void LoginWithGuest()
    {
        // The global title id must be set before any PlayFabClientAPI call in this method.
        PlayFabSettings.TitleId = playFabGameID;
        // Set before the request so the success and failure callbacks, SaveLoginType and the login
        // events all see GUEST.
        LoginManager.loginType = LoginType.GUEST;

        // CreateAccount is true, so an unknown device id creates a new account, and
        // OnLoginComplete detects it through NewlyCreated.
        LoginWithAndroidDeviceIDRequest request = new LoginWithAndroidDeviceIDRequest();
        request.CreateAccount = true;
        request.TitleId = playFabGameID;
        request.AndroidDeviceId = SystemInfo.deviceUniqueIdentifier;
        request.OS = SystemInfo.operatingSystem;
        request.AndroidDevice = SystemInfo.deviceModel;

        // OnLoginComplete reads AccountInfo.TitleInfo, UserData and PlayerStatistics from
        // InfoResultPayload, so all three flags are needed for that code to find its data.
        request.InfoRequestParameters = new GetPlayerCombinedInfoRequestParams();
        request.InfoRequestParameters.GetPlayerStatistics = true;
        request.InfoRequestParameters.GetUserAccountInfo = true;
        request.InfoRequestParameters.GetUserData = true;

        PlayFabClientAPI.LoginWithAndroidDeviceID(request, OnLoginComplete, OnLoginError);
    }

    /// <summary>
    /// Login with Facebook access token
    /// </summary>
    /// <param name="facebookAccessToken"></param>
    public void LoginWithFacebook(string facebookAccessToken)
    {
        Debug.Log("Connect Playfab by FB account...");
        PlayFabSettings.TitleId = playFabGameID;
        // Set before the call for the same reason as in guest login; the Facebook link-error path
        // also ends up here.
        LoginManager.loginType = LoginType.FACEBOOK;

        LoginWithFacebookRequest request = new LoginWithFacebookRequest();
        request.CreateAccount = true;
        request.TitleId = playFabGameID;
        request.AccessToken = facebookAccessToken;

        request.InfoRequestParameters = new GetPlayerCombinedInfoRequestParams();
        request.InfoRequestParameters.GetPlayerStatistics = true;
        request.InfoRequestParameters.GetUserAccountInfo = true;
        request.InfoRequestParameters.GetUserData = true;

        PlayFabClientAPI.LoginWithFacebook(request, OnLoginComplete, OnLoginError);
    }

    /// <summary>
    /// Registers with email and password only; realName and phoneNum are not part of registration
    /// and are written afterwards as private user data.
    /// </summary>
    public void RegisterPlayFabUserWithEmail(string realName, string email, string password, string phoneNum, string inGameName, 
        Action successCallback = null, Action errorCallback = null)
    {
        var request = new RegisterPlayFabUserRequest()
        {
            TitleId = playFabGameID,
            Email = email,
            Password = password,
            DisplayName = inGameName,
            RequireBothUsernameAndEmail = false
        };

        PlayFabClientAPI.RegisterPlayFabUser(request, (result) =>
        {
            Debug.Log("Register Account Success");
            
            Dictionary<string, string> PlayerData = new Dictionary<string, string>();
            PlayerData.Add("PlayerPhoneNum", phoneNum);
            // The contact email comes from the current local playerData, not from the email
            // parameter.
            PlayerData.Add("ContactEmail", PlayerManager.Instance.playerData.ContactEmail);
            PlayerData.Add("UserEmail", email);
            PlayerData.Add("PlayerRealName", realName);

            var playerRequest = new UpdateUserDataRequest()
            {
                Data = PlayerData,
                Permission = UserDataPermission.Private
            };
            // The follow-up data write runs without waiting for its result, so successCallback
            // fires even if that write later fails.
            PlayFabClientAPI.UpdateUserData(playerRequest,
                phoneResult => { }, // for phone number updation no need to wait for result
                error => { });      // for phone number updation no need to wait for result
            if (successCallback != null)
                successCallback();
        },
        (error) =>
        {
            // An email that is already taken shows an error popup and skips errorCallback; every
            // other error calls errorCallback instead. Both cases are logged.
            if (error.Error == PlayFabErrorCode.EmailAddressNotAvailable)
            {
                PopUpManager.Instance.OpenPopUp(PopUp.ERROR, "Oops", "Emel ini telah diguna. Sila cuba emel lain!");
            }
            else
            {
                if (errorCallback != null)
                    errorCallback();
            }
            Debug.Log("Register Account failed: " + error.Error + " - " + error.ErrorMessage);
        });
    }

    public void LoginWithEmail(string email, string password)
    {
        // Unlike the guest and Facebook paths, this one does not assign PlayFabSettings.TitleId
        // and relies only on request.TitleId.
        LoginManager.loginType = LoginType.EMAIL;
        var request = new LoginWithEmailAddressRequest
        {
            TitleId = playFabGameID,
            Email = email,
            Password = password
        };

        request.InfoRequestParameters = new GetPlayerCombinedInfoRequestParams();
        request.InfoRequestParameters.GetPlayerStatistics = true;
        request.InfoRequestParameters.GetUserAccountInfo = true;
        request.InfoRequestParameters.GetUserData = true;

        PlayFabClientAPI.LoginWithEmailAddress(request, OnLoginComplete, OnLoginError);
    }

    /// <summary>
    /// On login success
    /// </summary>
    /// <param name="result"></param>
    private void OnLoginComplete(LoginResult result)
    {
        Debug.Log("Playfab login success!");
        // Starts a separate title data fetch that the login chain does not wait for, so the
        // achievement list may be replaced after the login events have already fired.
        PlayerManager.Instance.playFab.GetTitleData();
        
        PlayerManager.Instance.playerData.PlayfabID = result.PlayFabId.ToString();
        // Saves the login type chosen before the request, so the next session knows which method
        // was used.
        StorageManager.SaveLoginType((int)LoginManager.loginType);

        // A null display name leaves the locally stored name unchanged.
        if (result.InfoResultPayload.AccountInfo.TitleInfo.DisplayName != null)
        {
            PlayerManager.Instance.playerData.Name = result.InfoResultPayload.AccountInfo.TitleInfo.DisplayName;
        }

        // Create new player
        if (result.NewlyCreated || result.InfoResultPayload.UserData.Count == 0)
        {
            Debug.LogWarning("New Created");
            
            // Marks the account as new; the same value is uploaded below under NewlyCreatedAccount
            // and later by UpdateNewlyCreated.
            PlayerManager.Instance.playerData.NewlyCreatedAccount = 1;
            // The current local Gold and IQ, cast to int, become the account's first PlayerGold
            // and PlayerIQ statistics.
            StatisticUpdate GoldUpdate = new StatisticUpdate { StatisticName = "PlayerGold", Value = (int)PlayerManager.Instance.playerData.Gold };
            StatisticUpdate IQUpdate = new StatisticUpdate { StatisticName = "PlayerIQ", Value = (int)PlayerManager.Instance.playerData.IQ };

            List<StatisticUpdate> statList = new List<StatisticUpdate>{ GoldUpdate, IQUpdate};

            // Update first time joined player all the data.
            Dictionary<string, string> PlayerData = new Dictionary<string, string>();
            // Facebook identity fields are added only when FacebookManager reports a logged-in
            // session, so guest and email accounts lack these keys.
            if (FacebookManager.Instance.fbLoggedIn)
            {
                PlayerData.Add("UserEmail", FacebookManager.Instance.facebookEmail);
                PlayerData.Add("PlayerRealName", FacebookManager.Instance.profileName);
                PlayerData.Add("FacebookID", FacebookManager.Instance.profileID);
            }
            // Stores the raw stored form read from ObscuredPrefs, not a plain number;
            // UpdatePlayerData later writes this key the same way.
            PlayerData.Add("NumberOfShields", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("NumberOfShields"));
            PlayerData.Add("Achievements", PlayerManager.getAchievementString());
            PlayerData.Add("NewToEvent", ((int)PlayerManager.Instance.playerData.NewToEventMode).ToString());
            PlayerData.Add("PlayerEventTickets", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("PlayerEventTickets"));
            PlayerData.Add("WatchAdsQuota", PlayerManager.startAdsQuota.ToString());
            PlayerData.Add("CategoriesState", PlayerManager.getCategoriesString());
            PlayerData.Add("NewlyCreatedAccount", PlayerManager.Instance.playerData.NewlyCreatedAccount.ToString());

            var request = new UpdateUserDataRequest()
            {
                Data = PlayerData,
                Permission = UserDataPermission.Private
            };
            // Runs the steps one after another: user data, then statistics, then server time, then
            // success. A failure at any step raises the failed event and stops the rest.
            PlayFabClientAPI.UpdateUserData(request, (userDataResult) =>
            {
                UpdatePlayerStat(statList, (updateStatResult) =>
                {
                    GetTime((getTimeResult) => {
                        // Stored as local time; TriggerLoginEvent records _loginTime right after,
                        // and GetTime() combines the two.
                        cachedServerTime = getTimeResult.Time.ToLocalTime();
                        TriggerLoginEvent(true);
                    }, () => {
                        TriggerLoginEvent(false);
                    });
                }, (updateStatError) =>
                {
                    Debug.Log("UpdateUserStatError: " + updateStatError.ErrorMessage);
                    TriggerLoginEvent(false);
                });
            }, (error) =>
            {
                Debug.Log("UpdateUserDataError: " + error.ErrorMessage);
                TriggerLoginEvent(false);
            });
        // Exist player
        }
        else
        {
            // Update user data
            if (OnGetUserData != null)
            {
                // An existing account only passes the payload to listeners; nothing is written
                // back to PlayFab on this path.
                OnGetUserData(result.InfoResultPayload.UserData);
            }
            // Update user stat (gold)
            if (OnGetUserStatistic != null)
            {
                OnGetUserStatistic(result.InfoResultPayload.PlayerStatistics);
            }
            GetTime((getTimeResult) => {
                cachedServerTime = getTimeResult.Time.ToLocalTime();
                TriggerLoginEvent(true);
            }, () => {
                TriggerLoginEvent(false);
            });
        }
    }

    /// <summary>
    /// Get user from playfab failed
    /// </summary>
    /// <param name="error"></param>
    private void OnLoginError(PlayFabError error)
    {
        Debug.Log("Login error: " + error.Error + " " + error.ErrorMessage);
        // Every login failure, including Facebook and email, reaches listeners as
        // OnLoginPlayFabFailed with the current login type.
        TriggerLoginEvent(false);
    }
    #endregion Login

    #region Logout
    public void LogOut()
    {
        // Only GUEST clears local player data. NONE and FACEBOOK do nothing, and EMAIL falls to
        // the default branch and only logs.
        switch(LoginManager.loginType)
        {
            case LoginType.NONE:
                break;
            case LoginType.FACEBOOK:
                break;
            case LoginType.GUEST:
                PlayerManager.Instance.ResetPlayerData();
                break;
            default:
                Debug.Log("Unknown login type");
                break;
        }
    }
    #endregion

    #region Get Player Data Methods
    /// <summary>
    /// Get user combined info successfully
    /// </summary>
    /// <param name="result"></param>
    private void OnGetPlayerCombinedInfoComplete(GetPlayerCombinedInfoResult result)
    {
        // Assigns the display name even when it is null, unlike OnLoginComplete, and then follows
        // the same steps as the existing-account branch there.
        PlayerManager.Instance.playerData.Name = result.InfoResultPayload.AccountInfo.TitleInfo.DisplayName;
        Debug.Log("OnGetPlayerCombinedCount " + result.InfoResultPayload.UserData.Count);
        if (OnGetUserData != null)
        {
            OnGetUserData(result.InfoResultPayload.UserData);
        }

        if (OnGetUserStatistic != null)
        {
            OnGetUserStatistic(result.InfoResultPayload.PlayerStatistics);
        }
        GetTime((getTimeResult) => {
            cachedServerTime = getTimeResult.Time.ToLocalTime();
            TriggerLoginEvent(true);
        }, () => {
            TriggerLoginEvent(false);
        });
    }

    /// <summary>
    /// Get user from playfab failed
    /// </summary>
    /// <param name="error"></param>
    private void OnGetPlayerCombinedInfoError(PlayFabError error)
    {
        Debug.Log("Get user data error " + error.ErrorMessage);
        TriggerLoginEvent(false);
    }

    /// <summary>
    /// Call when error occoured
    /// </summary>
    /// <param name="error"></param>
    private void OnPlayFabError(PlayFabError error)
    {
        // Produces "Error <code>: <message>"; the display name, user data and recovery helpers use
        // it to log failures.
        string errorMessage = String.Format("Error {0}: {1}", error.Error.ToString(), error.ErrorMessage);
        Debug.Log(errorMessage);
    }
    #endregion

    #region Link Methods
    /// <summary>
    /// Links a Facebook token to the account already logged in; success switches the login type and
    /// removes the device link.
    /// </summary>
    public void LinkFBAccount(string accessToken)
    {
        var request = new LinkFacebookAccountRequest
        {
            AccessToken = accessToken
        };
        PlayFabClientAPI.LinkFacebookAccount(request, OnLinkSuccess, OnLinkError);
    }

    private void OnLinkSuccess(LinkFacebookAccountResult result)
    {
        Debug.Log("Login Type " + LoginManager.loginType);
        // The new type is saved right away so later sessions start as Facebook logins.
        LoginManager.loginType = LoginType.FACEBOOK;
        StorageManager.SaveLoginType((int)LoginManager.loginType);

        // After the Facebook link, the Android device id is removed. A later guest login on this
        // device would then not find this account, and with CreateAccount set it would make a new
        // one.
        UnlinkDevice();
    }

    private void OnLinkError(PlayFabError error)
    {
        string errorMessage = String.Format("Error {0}: {1}", error.Error.ToString(), error.ErrorMessage);
        Debug.Log(errorMessage);

        // The Facebook account already belongs to another PlayFab account, so it logs into that
        // one instead, using FacebookManager's stored token rather than the linked argument.
        if(error.Error == PlayFabErrorCode.LinkedAccountAlreadyClaimed)
        {
            Debug.Log("Account exist ");
            LoginWithFacebook(FacebookManager.Instance.accessToken);
        }
    }
    public void UnlinkDevice()
    {
        PlayFabClientAPI.UnlinkAndroidDeviceID(
            new UnlinkAndroidDeviceIDRequest() { AndroidDeviceId = SystemInfo.deviceUniqueIdentifier },
                                                  OnUnlinkAndroidCompleted, OnUnlinkDeviceError);
    }

    /// <summary>
    /// Once the device is unlinked, the title display name becomes the Facebook profile name.
    /// </summary>
    private void OnUnlinkAndroidCompleted(UnlinkAndroidDeviceIDResult result)
    {
        Debug.Log("Unlink success");
        UpdateUserDisplayName(FacebookManager.Instance.profileName);
    }
    private void OnUnlinkIOSCompleted(UnlinkIOSDeviceIDResult result)
    {
        Debug.Log("Unlink success");
        UpdateUserDisplayName(FacebookManager.Instance.profileName);
    }

    private void OnUnlinkDeviceError(PlayFabError error)
    {
        string errorMessage = String.Format("Unlink Error {0}: {1}", error.Error.ToString(), error.ErrorMessage);
        Debug.Log(errorMessage);
    }
    #endregion

    #region Update Data
    /// <summary>
    /// Update user display name. (Leaderboard Name)
    /// </summary>
    /// <param name="name"></param>
    private void UpdateUserDisplayName(string name, Action successCallback = null, Action<PlayFabError> errorCallback = null)
    {
        // The local name changes before the server call and is not reverted if the call fails.
        PlayerManager.Instance.playerData.Name = name;

        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest() { DisplayName = name }, 
        (result) => {
            Debug.Log("Display name update success. new name " + result.DisplayName);
            if (successCallback != null)
            {
                successCallback();
            }
        }, 
        (error) => {
            OnPlayFabError(error);
            if (errorCallback != null)
            {
                errorCallback(error);
            }
        });
    }
    /// <summary>
    /// Because the params array must come last, the callbacks come first and must be passed by
    /// position or by name; the array is then turned into a list for the main overload.
    /// </summary>
    private void UpdatePlayerStat(Action<UpdatePlayerStatisticsResult> success = null, Action<PlayFabError> failed = null,params StatisticUpdate[] statistic)
    {
        UpdatePlayerStat(statistic.ToList(), success, failed);
    }

    /// <summary>
    /// Sends all given statistics in one request; the callback wrappers let success and failed be
    /// null.
    /// </summary>
    private void UpdatePlayerStat(List<StatisticUpdate> statistic, Action<UpdatePlayerStatisticsResult> success = null, Action<PlayFabError> failed = null)
    {
        PlayFab.ClientModels.UpdatePlayerStatisticsRequest pfRequest = new PlayFab.ClientModels.UpdatePlayerStatisticsRequest
        {
            Statistics = statistic
        };

        PlayFabClientAPI.UpdatePlayerStatistics(pfRequest, (result) => 
            { if (success != null) success(result); }, (error) => 
            { if (failed != null) failed(error); });
    }

    private void TriggerLoginEvent(bool success)
    {
        if (success)
        {
            Debug.Log("Login Success");
            // Time.time at the moment of a successful login is the reference point GetTime()
            // subtracts from the current Time.time.
            _loginTime = Time.time;
            if (OnLoginPlayFabCompleted != null)
            {
                OnLoginPlayFabCompleted(LoginManager.loginType);
            }
        }
        else
        {
            Debug.Log("Login Failed");
            if (OnLoginPlayFabFailed != null)
            {
                OnLoginPlayFabFailed(LoginManager.loginType);
            }
        }
    }
    #endregion

    #region Update Player Data Methods
    /// <summary>
    /// Updates local fields, writes four private user data keys, and only if that succeeds updates
    /// the display name. The display name call then decides which of the two callbacks runs.
    /// </summary>
    public void UpdatePlayerProfile(string name, string contactEmail, PlayerGender gender, int profilePicID, string phoneNum, Action successCallback = null, Action<PlayFabError> errorCallback = null)
    {
        PlayerManager.Instance.playerData.Name = name;
        PlayerManager.Instance.playerData.ContactEmail = contactEmail;
        PlayerManager.Instance.playerData.Gender = gender;
        // The id is zero-padded to three digits: 7 becomes "007", and 123 stays "123".
        PlayerManager.Instance.playerData.ProfilePicID = profilePicID.ToString("000");
        PlayerManager.Instance.playerData.PhoneNumber = phoneNum;
        Dictionary<string, string> updateData = new Dictionary<string, string>();

        updateData.Add("PlayerProfilePicID", PlayerManager.Instance.playerData.ProfilePicID);
        // The gender is stored as its enum number, not its name.
        updateData.Add("PlayerGender", ((int)gender).ToString());
        updateData.Add("PlayerPhoneNum", phoneNum);
        updateData.Add("ContactEmail", contactEmail);

        PlayFab.ClientModels.UpdateUserDataRequest request = new PlayFab.ClientModels.UpdateUserDataRequest
        {
            Data = updateData,
            Permission = UserDataPermission.Private
        };

        PlayFabClientAPI.UpdateUserData(request, (result) => 
        {
            UpdateUserDisplayName(name, successCallback, errorCallback);
        }, (error) => { if (errorCallback != null) errorCallback(error); });
    }
    #endregion

    #region Update Specific Data
    /// <summary>
    /// The argument only sets playerData; what is uploaded is the raw ObscuredPrefs value under the
    /// same key, written as Public data. The next three methods follow the same pattern.
    /// </summary>
    public void UpdateDailyBonusTime(string dateTime)
    {
        PlayerManager.Instance.playerData.DailyBonusTime = dateTime;
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        updateData.Add("PlayerDailyBonusTime", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("PlayerDailyBonusTime"));
        UpdateUserData(updateData, UserDataPermission.Public);
    }

    public void UpdateAdQuotaRefreshDate(string dateTime)
    {
        PlayerManager.Instance.playerData.AdQuotaRefreshDate = dateTime;
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        updateData.Add("PlayerAdQuotaRefreshDate", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("PlayerAdQuotaRefreshDate"));
        UpdateUserData(updateData, UserDataPermission.Public);
    }

    public void UpdateEventCalendarTime(string dateTime)
    {
        PlayerManager.Instance.playerData.EventCalendarTime = dateTime;
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        updateData.Add("PlayerEventCalendarTime", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("PlayerEventCalendarTime"));
        UpdateUserData(updateData, UserDataPermission.Public);
    }

    public void UpdateUltimateShieldPurchasedTime(string dateTime)
    {
        PlayerManager.Instance.playerData.UltimateShieldPurchasedTime = dateTime;
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        updateData.Add("PlayerUltimateShieldPurchasedTime", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("PlayerUltimateShieldPurchasedTime"));
        UpdateUserData(updateData, UserDataPermission.Public);
    }

    /// <summary>
    /// _missionID is a comma-separated id list with empty entries dropped, so "a,,b" gives
    /// ["a","b"]. Each id adds _progressIncrement to the first achievement with that id; ids with
    /// no match are ignored, and a repeated id adds the increment again.
    /// </summary>
    public void UpdatePlayerAchievements(string _missionID, int _progressIncrement, int? _claimed = null)
    {
        string[] missions = _missionID.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < missions.Length; i++)
        {
            Debug.Log(missions[i]);

            foreach (AchievementData data in PlayerManager.Instance.playerData.AchievementList.achievements)
            {
                if (data.ID == missions[i])
                {
                    int _progress = data.Progress;
                    _progress += _progressIncrement;
                    data.Progress = _progress;
                    if (_claimed != null)
                    {
                        // The nullable value goes through ToString and int.Parse, so a claimed
                        // value of 1 sets Claimed to 1.
                        data.Claimed = int.Parse(_claimed.ToString());
                    }
                    break;
                }
            }
        }

        // Uploads the whole achievement string whenever the list is non-empty, even if no id
        // matched.
        if (PlayerManager.Instance.playerData.AchievementList.achievements.Count > 0)
        {
            Dictionary<string, string> updateData = new Dictionary<string, string>();
            updateData.Add("Achievements", PlayerManager.getAchievementString());
            UpdateUserData(updateData, UserDataPermission.Public);
        }
    }

    public void UpdatePlayerCategories(string _categoryName, int _unlocked, int _gold)
    {
        // Clears the shared buffer first, so statistics left from an earlier call are not sent
        // again.
        tempData.Clear();
        foreach (CategoryData data in PlayerManager.Instance.playerData.CategoryList.categories)
        {
            // Every category with a matching name gets the new Unlocked value, not only the first.
            if (data.Name == _categoryName)
            {
                data.Unlocked = _unlocked;
            }
        }

        // With an empty category list nothing is sent, and the _gold value is not applied either.
        if (PlayerManager.Instance.playerData.CategoryList.categories.Count > 0)
        {
            var playerData = new Dictionary<string, string>();
            PlayerManager.Instance.playerData.Gold = _gold;
            tempData.Add(new StatisticUpdate
            {
                StatisticName = "PlayerGold",
                Value = (int)PlayerManager.Instance.playerData.Gold
            });

            playerData.Add("CategoriesState", PlayerManager.getCategoriesString());
            // The PlayerGold user data value comes from Inventory.Instance.SavedGold, not from
            // _gold.
            playerData.Add("PlayerGold", Inventory.Instance.SavedGold.ToString());

            // Category state and gold user data are written only after the gold statistic
            // succeeds; if the statistic fails, only a warning is logged.
            UpdatePlayerStat(tempData, (result) =>
            {
                Debug.LogWarning("Successfully updated category list");
                UpdateUserData(playerData, UserDataPermission.Public);
            }, (error) =>
            {
                Debug.LogWarning("Failed to update category list");
            });
        }
    }

    /// <summary>
    /// Each non-null argument updates playerData. Shield, tickets and newToEvent go out as Public
    /// user data, while gold and iq go out as statistics; _campaignName is not read.
    /// </summary>
    public void UpdatePlayerData(int? gold = null, int? shield = null, int? iq = null, NewToEvent? newToEvent = null, int? eventTicket = null, 
        string _campaignName = null, Action successCallback = null, Action errorCallback = null)
    {
        Debug.Log("Info Updated");
        Dictionary<string, string> playerData = new Dictionary<string, string>();
        // Its own list: the statistics are sent only once the user data is saved, when another
        // call may have refilled the shared one.
        List<StatisticUpdate> tempData = new List<StatisticUpdate>();
        if (gold != null)
        {
            PlayerManager.Instance.playerData.Gold = (int)gold.Value;
            tempData.Add(new StatisticUpdate
            {
                StatisticName = "PlayerGold",
                Value = (int)PlayerManager.Instance.playerData.Gold
            });
        }
        if (shield != null)
        {
            PlayerManager.Instance.playerData.NumberOfShield = (int)shield.Value;
            // As at login, the raw ObscuredPrefs value for this key is sent, not the shield
            // argument.
            playerData.Add("NumberOfShields", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("NumberOfShields"));
        }
        if (eventTicket != null)
        {
            PlayerManager.Instance.playerData.EventTickets = (int)eventTicket.Value;
            playerData.Add("PlayerEventTickets", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetRawValue("PlayerEventTickets"));
        }
        if (newToEvent != null)
        {
            PlayerManager.Instance.playerData.NewToEventMode = newToEvent.Value;
            playerData.Add("NewToEvent", ((int)newToEvent).ToString());
        }

        // The iq argument is not stored; it only triggers sending the current playerData IQ and
        // CampaignIQ as two statistics.
        if (iq != null)
        { 
             tempData.Add(new StatisticUpdate
            {
                StatisticName = "PlayerIQ",
                Value = (int)PlayerManager.Instance.playerData.IQ
            });
            tempData.Add(new StatisticUpdate
            {
                StatisticName = "PlayerCampaignIQ",
                Value = (int)PlayerManager.Instance.playerData.CampaignIQ
            });
        }

        // User data goes first, and statistics are sent only after it succeeds. For example,
        // UpdatePlayerData(gold: 50) leaves playerData empty and takes the statistics-only branch.
        // A call with every argument null sends nothing and calls neither callback.
        if (playerData.Count > 0)
        {
            var request = new UpdateUserDataRequest()
            {
                Data = playerData,
                Permission = UserDataPermission.Public
            };

            PlayFabClientAPI.UpdateUserData(request, (result) =>
            {
                // This reads the local list captured by the lambda, so a later call to
                // UpdatePlayerCategories cannot change what gets sent here.
                if (tempData.Count > 0)
                {
                    UpdatePlayerStat(tempData, (updateStatResult) =>
                        {
                            if (successCallback != null)
                                successCallback();
                        }, (updateStatError) =>
                        {
                            if (errorCallback != null)
                                errorCallback();
                        });
                }
                else
                {
                    if (successCallback != null)
                        successCallback();
                }
            }, (error) =>
            {
                Debug.Log("OnUpdatePlayerDataFail");
                if (errorCallback != null)
                    errorCallback();
            });
        }
        else if (tempData.Count > 0)
        {
            UpdatePlayerStat(tempData, (result) =>
            {
                if (successCallback != null)
                    successCallback();
            }, (error) =>
            {
                if (errorCallback != null)
                    errorCallback();
            });
        }
    }

    /// <summary>
    /// Writes one arbitrary key as Public data; the result is only logged.
    /// </summary>
    public void UpdatePlayerJson(string _jsonKey, string _jsonData)
    {
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        updateData.Add(_jsonKey, _jsonData);
        UpdateUserData(updateData, UserDataPermission.Public, () =>
        {
            Debug.LogWarning("Success on update Player Json!");
        }, () =>
        {
            Debug.LogWarning("Failed to update Player Json!");
        });
    }

    public void UpdatePlayerQuota(string _quotaName, int _quotaAmount)
    {
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        // Only the two known quota names are accepted; any other name returns without touching
        // local or server data.
        switch (_quotaName)
        {
            case "WatchAdsQuota":
                PlayerManager.Instance.playerData.WatchAdsQuota = _quotaAmount;
                updateData.Add("WatchAdsQuota", _quotaAmount.ToString());
                break;
            case "DoubleUpQuota":
                PlayerManager.Instance.playerData.DoubleUpQuota = _quotaAmount;
                updateData.Add("DoubleUpQuota", _quotaAmount.ToString());
                break;
            default:
                return;
        }
        UpdateUserData(updateData, UserDataPermission.Public);
    }

    public void UpdateNewlyCreated()
    {
        Dictionary<string, string> updateData = new Dictionary<string, string>();
        updateData.Add("NewlyCreatedAccount", PlayerManager.Instance.playerData.NewlyCreatedAccount.ToString());
        UpdateUserData(updateData, UserDataPermission.Public);
    }

    /// <summary>
    /// Shared write used by the specific update methods; failures are logged through OnPlayFabError
    /// before errorCallback runs.
    /// </summary>
    private void UpdateUserData(Dictionary<string, string> playerData, UserDataPermission permission, Action successCallback = null, Action errorCallback = null)
    {
        var request = new UpdateUserDataRequest()
        {
            Data = playerData,
            Permission = permission
        };

        PlayFabClientAPI.UpdateUserData(request, (result) =>
        {
            Debug.Log("Update Data Success ");
            if (successCallback != null)
                successCallback();
        }, (error) =>
        {
            OnPlayFabError(error);
            if (errorCallback != null)
                errorCallback();
        });
    }
    #endregion

    #region Leaderboard related
    /// <summary>
    /// Static, so listeners subscribe on the class; the event carries the cloud script result read
    /// as the server-model GetLeaderboardResult named in the using alias.
    /// </summary>
    public static event Action<GetLeaderboardResult> OnGetLeaderboardComplete;
    public static event Action OnGetLeaderboardFailed;

    /// <summary>
    /// With MaxResultsCount 1, the leaderboard around the player holds a single entry centred on
    /// the player; errorCallback gets no error details.
    /// </summary>
    public void GetPlayerLeaderboardRank(string statName, Action<List<PlayerLeaderboardEntry>> successCallback = null, Action errorCallback = null)
    {
        PlayFabClientAPI.GetLeaderboardAroundPlayer( new GetLeaderboardAroundPlayerRequest {
            MaxResultsCount = 1,
            StatisticName = statName
        }, result => {
            if (successCallback != null) successCallback(result.Leaderboard);
        }, fail => { if (errorCallback != null) errorCallback(); });
    }

    /// <summary>
    /// Get leaderboard.
    /// </summary>
    public void GetLeaderboard(string stat, int startPos, int maxResultCount)
    {
        // Leaderboard paging runs through the cloud script getLeaderboard, with stat, start and
        // max passed as an anonymous object.
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "getLeaderboard",
            FunctionParameter = new
            {
                stat = stat,
                start = startPos,
                max = maxResultCount
            }
        };

        PlayFabClientAPI.ExecuteCloudScript(request, OnGetLeaderboardSuccess, OnGetLeaderboardError);
    }

    private void OnGetLeaderboardSuccess(ExecuteCloudScriptResult result)
    {
        Debug.Log("OnGetLeaderboardSuccess");
        // A cloud script that failed or returned nothing still succeeds, with no result.
        if (result.FunctionResult == null)
        {
            // OnGetLeaderboardError ignores its argument, so passing null here just raises
            // OnGetLeaderboardFailed.
            OnGetLeaderboardError(null);
            return;
        }
        // The untyped FunctionResult is turned back into JSON text with ToString and then parsed
        // into the typed result.
        GetLeaderboardResult leaderboardResult = PlayFab.Json.JsonConvert.DeserializeObject<GetLeaderboardResult>(result.FunctionResult.ToString());
        
        if (OnGetLeaderboardComplete != null)
        {
            OnGetLeaderboardComplete(leaderboardResult);
        }
    }

    private void OnGetLeaderboardError(PlayFabError error)
    {
        if (OnGetLeaderboardFailed != null)
        {
            OnGetLeaderboardFailed();
        }
    }

    /// <summary>
    /// Resets both boards, fills them from title data keys, sorts them when both exist, and moves
    /// the boards that pass the timeCreated check to the front of
    /// PlayerManager.Instance.Leaderboards. Only _boardType[0] and _boardType[1] are read, and both
    /// indexes are accessed, so the list needs at least two keys.
    /// </summary>
    public void GetArchivedLeaderboard(List<string> _boardType)
    {
        PlayerManager.Instance.Leaderboard1 = new ScoreList();
        PlayerManager.Instance.Leaderboard2 = new ScoreList();
        PlayerManager.Instance.Leaderboards = new ScoreList[]{PlayerManager.Instance.Leaderboard1, PlayerManager.Instance.Leaderboard2};
        boardList.Clear();
        // boardList and Leaderboards hold the same two ScoreList objects, so filling boardList[i]
        // also fills the matching Leaderboards entry.
        boardList = new List<ScoreList>{PlayerManager.Instance.Leaderboard1, PlayerManager.Instance.Leaderboard2};
        GetTitleDataRequest request = new GetTitleDataRequest()
        {
            Keys = _boardType
        };

        PlayFabClientAPI.GetTitleData(request, (result) =>
        {
            string data1 = null;
            string data2 = null;
            // One slot per board, starting as null; a slot becomes non-null only when its key
            // exists in the result.
            List<string> datas = new List<string>{data1, data2};
            List<ScoreList> validScore = new List<ScoreList>();

            for (int i = 0; i < datas.Count; i++)
            {
                string value = null;
                // A key missing from title data leaves that board empty and its slot null.
                if (result.Data.TryGetValue(_boardType[i], out value))
                {
                    Debug.Log("Leaderboard " + i + "= " + value);
                    boardList[i].playerScores = PlayerManager.getScoresList(value);
                    boardList[i].timeCreated = PlayerManager.getScoreTime(value);

                    datas[i] = value;
                }
            }

            // With two slots, this nested search sorts boardList once only when both slots are
            // non-null. If only key 0 exists, for example, no sort happens.
            for (int dataCount = 0; dataCount < datas.Count; dataCount++)
            {
                bool sorted = false;

                if (datas[dataCount] != null)
                {
                    for (int compareWithLaterData = 0; compareWithLaterData < datas.Count; compareWithLaterData++)
                    {
                        //skip same index
                        if (compareWithLaterData == dataCount)
                        {
                            continue;
                        }

                        if (datas[compareWithLaterData] != null)
                        {
                            // Uses ScoreList's default comparison, so the resulting order is
                            // whatever that comparison defines; datas keeps its original order and
                            // is used only for null checks.
                            boardList.Sort();
                            sorted = true;
                            break;
                        }
                    }
                }

                //stop compare
                if (sorted == true)
                {
                    break;
                }
            }

            // Only boards whose timeCreated is non-null count as valid, in their order in
            // boardList after any sort.
            for (int i = 0; i < boardList.Count; i++)
            {
                if (boardList[i].timeCreated != null)
                {
                    validScore.Add(boardList[i]);
                    Debug.Log("Added an item");
                }
            }

            for (int i = 0; i < validScore.Count; i++)
            {
                // Valid boards go into the first slots; any slot past validScore.Count keeps the
                // board object placed there at the start of the method.
                PlayerManager.Instance.Leaderboards[i] = validScore[i];
            }

        }, (PlayFabError) =>
        {
            Debug.Log("Error on getting archived leaderboard");
            // Failures raise the same static OnGetLeaderboardFailed event as the cloud script
            // path.
            OnGetLeaderboardError(PlayFabError);
        });
    }
    #endregion Leaderboard related

    #region Account
    public void ForgetPassword(string email, Action successCallback = null, Action errorCallback = null)
    {
        // Asks PlayFab to send its account recovery email for this title; errors are logged before
        // errorCallback runs.
        PlayFabClientAPI.SendAccountRecoveryEmail(new SendAccountRecoveryEmailRequest
        {
            TitleId = playFabGameID,
            Email = email
        }, 
        (result) => {
            if (successCallback != null)
            {
                successCallback();
            }
        }, 
        (error) => {
            OnPlayFabError(error);
            if (errorCallback != null)
            {
                errorCallback();
            }
        });
    }
    #endregion Account

    #region Title Data
    public void GetTitleData()
    {
        // An empty request with no Keys asks for all title data.
        GetTitleDataRequest request = new GetTitleDataRequest
        {
           
        };

        PlayFabClientAPI.GetTitleData(request, (result) =>
        {
            // The dictionary indexer throws if a key is missing, so EventInfo, GameVersionNumbers
            // and DefaultMissionsList must all exist in title data.
            PlayerManager.Instance.playerData.EventJson = result.Data["EventInfo"];
            PlayerManager.Instance.playerData.VersionNum = result.Data["GameVersionNumbers"];


            AchievementList templateMission = JsonUtility.FromJson<AchievementList>(result.Data["DefaultMissionsList"]);
            //Checking for new version Achievement
            if (PrefsManager.GetString("Achievements") == string.Empty)
            {
                // With no stored achievements, the template becomes the local list and is saved
                // only to prefs, not uploaded.
                PlayerManager.Instance.playerData.AchievementList = templateMission;
                PrefsManager.UpdateString("Achievements", PlayerManager.getAchievementString());
                Debug.Log("New Mission List");
            }
            else if(templateMission.version != PlayerManager.Instance.playerData.AchievementList.version)
            {
                // When the stored version differs from the template version, the template replaces
                // local progress and is uploaded; equal versions leave the list unchanged.
                PlayerManager.Instance.playerData.AchievementList = templateMission;
                UpdatePlayerJson("Achievements", PlayerManager.getAchievementString());
                Debug.Log("Reset Mission List");
            }

        }, (PlayFabError) =>
        {
            Debug.Log("Error retrieving event info");
        });
    }
    #endregion

    #region Time
    /// <summary>
    /// On failure, errorCallback is called without the error object and without a null check, so
    /// callers must always pass one.
    /// </summary>
    public static void GetTime(Action<GetTimeResult> resultCallback, Action errorCallback)
    {
        var request = new GetTimeRequest();
        PlayFabClientAPI.GetTime(request, resultCallback, error => { errorCallback(); }, null);
    }

    /// <summary>
    /// Estimates current server time as cachedServerTime plus the seconds since login. For example,
    /// if login happened at Time.time 30 and it is now 90, the result is the cached time plus 60
    /// seconds. Before any successful login, both inputs keep their defaults.
    /// </summary>
    public static DateTime GetTime()
    {
        return cachedServerTime.AddSeconds(Time.time).AddSeconds(_loginTime * -1f);
    }
    /// <summary>
    /// Static, because GetTime() is static; TriggerLoginEvent writes it on every successful login.
    /// </summary>
    private static float _loginTime = 0f;
    #endregion

    #endregion Login Handler
}
