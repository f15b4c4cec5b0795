// Stand-in for the PlayFab SDK's PlayFabClientAPI, PlayFabSettings and PlayFabError:
// each call is answered by the in-process PlayFabServer, its callback running on a later frame of the player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;
using PlayFab.ServerModels;
using ClientEntry = PlayFab.ClientModels.PlayerLeaderboardEntry;
using ServerEntry = PlayFab.ServerModels.PlayerLeaderboardEntry;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        ConnectionError,
        InvalidParams,
        AccountNotFound,
        AccountNotLinked,
        InvalidEmailOrPassword,
        EmailAddressNotAvailable,
        LinkedAccountAlreadyClaimed,
        NotAuthenticated,
        CloudScriptNotFound
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public PlayFabError(PlayFabErrorCode error, string errorMessage)
        {
            Error = error;
            ErrorMessage = errorMessage;
        }
    }

    public static class PlayFabSettings
    {
        public static string TitleId { get; set; }
    }

    public static class PlayFabClientAPI
    {
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request,
            Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                if (string.IsNullOrEmpty(request.AndroidDeviceId))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidParams, "AndroidDeviceId is required");
                }
                return PlayFabServer.LogInOrCreate(PlayFabServer.Accounts.FirstOrDefault(a => a.DeviceId == request.AndroidDeviceId),
                    request.CreateAccount, () => PlayFabServer.CreateAccount(deviceId: request.AndroidDeviceId),
                    request.InfoRequestParameters);
            }, resultCallback, errorCallback);
        }

        public static void LoginWithFacebook(LoginWithFacebookRequest request,
            Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                if (string.IsNullOrEmpty(request.AccessToken))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidParams, "AccessToken is required");
                }
                // Accounts are matched on the token string, so a fresh token for the same Facebook
                // user finds no account here. PlayFab instead checks the token with Facebook and
                // matches the Facebook user it belongs to.
                return PlayFabServer.LogInOrCreate(PlayFabServer.Accounts.FirstOrDefault(a => a.FacebookToken == request.AccessToken),
                    request.CreateAccount, () => PlayFabServer.CreateAccount(facebookToken: request.AccessToken),
                    request.InfoRequestParameters);
            }, resultCallback, errorCallback);
        }

        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request,
            Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount account = ByEmail(request.Email);
                if (account == null)
                {
                    PlayFabServer.Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                }
                if (account.Password != request.Password)
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidEmailOrPassword, "Invalid email address or password");
                }
                return PlayFabServer.LogIn(account, false, request.InfoRequestParameters);
            }, resultCallback, errorCallback);
        }

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request,
            Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                // RequireBothUsernameAndEmail is not read and there is no length rule, whereas
                // PlayFab by default also needs a Username and takes passwords of 6 to 100
                // characters.
                if (string.IsNullOrEmpty(request.Email) || string.IsNullOrEmpty(request.Password))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidParams, "Email and Password are required");
                }
                if (ByEmail(request.Email) != null)
                {
                    PlayFabServer.Fail(PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
                }
                PlayFabAccount account = PlayFabServer.CreateAccount(email: request.Email, password: request.Password,
                    displayName: request.DisplayName);
                PlayFabServer.LogIn(account, true, null);
                return new RegisterPlayFabUserResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserData(UpdateUserDataRequest request,
            Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount account = PlayFabServer.LoggedIn();
                if (request.Data != null)
                {
                    foreach (KeyValuePair<string, string> pair in request.Data)
                    {
                        if (pair.Value == null)
                        {
                            account.Data.Remove(pair.Key);
                        }
                        else
                        {
                            // request.Permission is not stored, since a record keeps only its
                            // value. PlayFab keeps each key Private unless Public is asked, which
                            // decides whether other players can read it.
                            account.Data[pair.Key] = new UserDataRecord
                            {
                                Value = pair.Value
                            };
                        }
                    }
                }
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request,
            Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount account = PlayFabServer.LoggedIn();
                if (request.DisplayName == null || request.DisplayName.Length < 3 || request.DisplayName.Length > 25)
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidParams, "DisplayName must be between 3 and 25 characters");
                }
                // A name already used by another account is accepted here, whereas PlayFab by
                // default answers NameNotAvailable.
                account.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName };
            }, resultCallback, errorCallback);
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request,
            Action<LinkFacebookAccountResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount account = PlayFabServer.LoggedIn();
                if (string.IsNullOrEmpty(request.AccessToken))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidParams, "AccessToken is required");
                }
                if (PlayFabServer.Accounts.Any(a => a != account && a.FacebookToken == request.AccessToken))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.LinkedAccountAlreadyClaimed,
                        "Linked account already claimed by another player");
                }
                account.FacebookToken = request.AccessToken;
                return new LinkFacebookAccountResult();
            }, resultCallback, errorCallback);
        }

        public static void UnlinkAndroidDeviceID(UnlinkAndroidDeviceIDRequest request,
            Action<UnlinkAndroidDeviceIDResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount account = PlayFabServer.LoggedIn();
                if (account.DeviceId == null || (request.AndroidDeviceId != null && request.AndroidDeviceId != account.DeviceId))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.AccountNotLinked, "No Android device id linked to this account");
                }
                account.DeviceId = null;
                return new UnlinkAndroidDeviceIDResult();
            }, resultCallback, errorCallback);
        }

        public static void GetTitleData(GetTitleDataRequest request,
            Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabServer.LoggedIn();
                Dictionary<string, string> all = PlayFabServer.TitleData;
                return new GetTitleDataResult
                {
                    Data = all.Where(p => request.Keys == null || request.Keys.Count == 0 || request.Keys.Contains(p.Key))
                        .ToDictionary(p => p.Key, p => p.Value)
                };
            }, resultCallback, errorCallback);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabServer.LoggedIn();
                return new GetTimeResult { Time = DateTime.UtcNow };
            }, resultCallback, errorCallback);
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request,
            Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount player = PlayFabServer.LoggedIn();
                List<PlayFabAccount> ranked = PlayFabServer.Ranked(request.StatisticName);
                if (!ranked.Contains(player))
                {
                    ranked.Add(player);
                }
                int count = request.MaxResultsCount ?? 10;
                int start = Math.Max(0, Math.Min(ranked.IndexOf(player) - (count - 1) / 2, ranked.Count - count));
                var board = new List<ClientEntry>();
                for (int i = start; i < ranked.Count && i < start + count; i++)
                {
                    int value;
                    ranked[i].Statistics.TryGetValue(request.StatisticName, out value);
                    board.Add(new ClientEntry
                    {
                        DisplayName = ranked[i].DisplayName,
                        Position = i,
                        StatValue = value
                    });
                }
                return new GetLeaderboardAroundPlayerResult { Leaderboard = board };
            }, resultCallback, errorCallback);
        }

        // Cloud script: only "getLeaderboard" ({stat, start, max}) exists; it answers a GetLeaderboardResult as JSON.
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request,
            Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabServer.LoggedIn();
                if (request.FunctionName != "getLeaderboard")
                {
                    PlayFabServer.Fail(PlayFabErrorCode.CloudScriptNotFound, "No cloud script function " + request.FunctionName);
                }
                JsonElement args = JsonSerializer.SerializeToElement(request.FunctionParameter, Json.JsonConvert.Options);
                JsonElement stat, start, max;
                if (args.ValueKind != JsonValueKind.Object || !args.TryGetProperty("stat", out stat)
                    || !args.TryGetProperty("start", out start) || !args.TryGetProperty("max", out max))
                {
                    PlayFabServer.Fail(PlayFabErrorCode.InvalidParams, "getLeaderboard needs stat, start and max");
                    return null;
                }
                string name = stat.GetString();
                List<PlayFabAccount> ranked = PlayFabServer.Ranked(name);
                var board = new List<ServerEntry>();
                for (int i = Math.Max(0, start.GetInt32()); i < ranked.Count && board.Count < max.GetInt32(); i++)
                {
                    board.Add(new ServerEntry
                    {
                        DisplayName = ranked[i].DisplayName,
                        Position = i,
                        StatValue = ranked[i].Statistics[name]
                    });
                }
                // FunctionResult is a JsonElement whose ToString gives the JSON text, so
                // JsonConvert.DeserializeObject<GetLeaderboardResult>(result.FunctionResult.ToString())
                // reads it back. The SDK instead hands over an object of its own JSON library.
                return new ExecuteCloudScriptResult
                {
                    FunctionResult = JsonSerializer.SerializeToElement(new GetLeaderboardResult { Leaderboard = board },
                        Json.JsonConvert.Options)
                };
            }, resultCallback, errorCallback);
        }

        public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request,
            Action<SendAccountRecoveryEmailResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                if (ByEmail(request.Email) == null)
                {
                    PlayFabServer.Fail(PlayFabErrorCode.AccountNotFound, "No account with this email address");
                }
                // No mail is sent and the password stays as it was, whereas PlayFab mails the
                // player a link to reset it.
                return new SendAccountRecoveryEmailResult();
            }, resultCallback, errorCallback);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request,
            Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabServer.Answer(() =>
            {
                PlayFabAccount account = PlayFabServer.LoggedIn();
                foreach (StatisticUpdate update in request.Statistics ?? new List<StatisticUpdate>())
                {
                    // Each value overwrites the stored one, as PlayFab's Last aggregation does. A
                    // statistic set up there as Max, Min or Sum would instead keep the higher,
                    // lower or summed value.
                    account.Statistics[update.StatisticName] = update.Value;
                }
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);
        }

        static PlayFabAccount ByEmail(string email)
        {
            return string.IsNullOrEmpty(email) ? null : PlayFabServer.Accounts.FirstOrDefault(a =>
                string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
        }
    }
}
