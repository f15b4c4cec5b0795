// Stand-in for the PlayFab back end (no network here): one in-process, in-memory server that answers
// PlayFabClientAPI. Host/test hooks: Reset, Unreachable, Current, CreateAccount, TitleData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
    public class PlayFabAccount
    {
        public string PlayFabId { get; internal set; }
        public string DisplayName;
        public string DeviceId;
        public string Email;
        public string Password;
        public string FacebookToken;
        public Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
        public Dictionary<string, int> Statistics = new Dictionary<string, int>();

        // The stored value of a user data key, or null.
        public string GetData(string key)
        {
            UserDataRecord record;
            return Data.TryGetValue(key, out record) ? record.Value : null;
        }
    }

    public static class PlayFabServer
    {
        // While true every call answers its error callback (ConnectionError).
        public static bool Unreachable;

        static readonly List<PlayFabAccount> accounts = new List<PlayFabAccount>();
        static Dictionary<string, string> titleData;

        // The account that the last successful log-in or registration signed in.
        public static PlayFabAccount Current { get; private set; }

        public static IReadOnlyList<PlayFabAccount> Accounts
        {
            get { return accounts; }
        }

        // Title data: read from PlayFab/TitleData.json next to Stubs.dll on first use; tests may change it.
        public static Dictionary<string, string> TitleData
        {
            get
            {
                if (titleData == null)
                {
                    titleData = LoadTitleData();
                }
                return titleData;
            }
        }

        // Forgets every account, the log-in and changed title data; reachable again.
        public static void Reset()
        {
            accounts.Clear();
            Current = null;
            titleData = null;
            Unreachable = false;
        }

        public static PlayFabAccount CreateAccount(string deviceId = null, string email = null, string password = null,
            string facebookToken = null, string displayName = null)
        {
            var account = new PlayFabAccount
            {
                PlayFabId = (0x5EED0000L + accounts.Count + 1).ToString("X16"),
                DeviceId = deviceId,
                Email = email,
                Password = password,
                FacebookToken = facebookToken,
                DisplayName = displayName
            };
            accounts.Add(account);
            return account;
        }

        static Dictionary<string, string> LoadTitleData()
        {
            var data = new Dictionary<string, string>();
            string dir = Path.GetDirectoryName(typeof(PlayFabServer).Assembly.Location);
            string path = Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "PlayFab", "TitleData.json");
            if (!File.Exists(path))
            {
                return data;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty property in doc.RootElement.EnumerateObject())
                {
                    data[property.Name] = property.Value.ValueKind == JsonValueKind.String
                        ? property.Value.GetString() : property.Value.GetRawText();
                }
            }
            return data;
        }

        internal sealed class Failure : Exception
        {
            public readonly PlayFabErrorCode Code;

            public Failure(PlayFabErrorCode code, string message) : base(message)
            {
                Code = code;
            }
        }

        internal static void Fail(PlayFabErrorCode code, string message)
        {
            throw new Failure(code, message);
        }

        internal static PlayFabAccount LoggedIn()
        {
            if (Current == null)
            {
                Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            }
            return Current;
        }

        // Runs one call: the server does the work at once; its callback runs on a later frame of the player, in the
        // order the calls were made, as over a network (a callback's own exception is logged, as the SDK does).
        internal static void Answer<T>(Func<T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback)
        {
            T result = default(T);
            PlayFabError error = null;
            if (Unreachable)
            {
                error = new PlayFabError(PlayFabErrorCode.ConnectionError, "Cannot reach the PlayFab server");
            }
            else
            {
                try
                {
                    // The work runs here, during the call itself, whereas the real SDK sends an
                    // HTTP request and PlayFab acts on it only once it arrives, so server state
                    // such as Current has already changed before the call returns.
                    result = work();
                }
                catch (Failure failure)
                {
                    error = new PlayFabError(failure.Code, failure.Message);
                }
            }
            UnityEngine.Engine.Answer(() =>
            {
                if (error == null)
                {
                    if (resultCallback != null)
                    {
                        resultCallback(result);
                    }
                }
                else if (errorCallback != null)
                {
                    errorCallback(error);
                }
            });
        }

        internal static LoginResult LogIn(PlayFabAccount account, bool created, GetPlayerCombinedInfoRequestParams info)
        {
            Current = account;
            // Only PlayFabId and NewlyCreated are set; PlayFab's login result also brings a
            // session ticket and an entity token.
            var result = new LoginResult { PlayFabId = account.PlayFabId, NewlyCreated = created };
            if (info != null)
            {
                result.InfoResultPayload = new GetPlayerCombinedInfoResultPayload();
                if (info.GetUserAccountInfo)
                {
                    // Only the title display name is filled in; PlayFab's account info also gives
                    // the player's id, creation time and linked logins.
                    result.InfoResultPayload.AccountInfo = new UserAccountInfo
                    {
                        TitleInfo = new UserTitleInfo { DisplayName = account.DisplayName }
                    };
                }
                if (info.GetUserData)
                {
                    // Each record carries only its Value; PlayFab's records also carry the last
                    // update time and the permission.
                    result.InfoResultPayload.UserData = account.Data.ToDictionary(p => p.Key,
                        p => new UserDataRecord { Value = p.Value.Value });
                }
                if (info.GetPlayerStatistics)
                {
                    // Statistics come without the version number that PlayFab's StatisticValue
                    // carries.
                    result.InfoResultPayload.PlayerStatistics = account.Statistics
                        .Select(p => new StatisticValue { StatisticName = p.Key, Value = p.Value }).ToList();
                }
            }
            return result;
        }

        internal static LoginResult LogInOrCreate(PlayFabAccount account, bool? create, Func<PlayFabAccount> make,
            GetPlayerCombinedInfoRequestParams info)
        {
            if (account != null)
            {
                return LogIn(account, false, info);
            }
            if (create != true)
            {
                Fail(PlayFabErrorCode.AccountNotFound, "User not found");
            }
            return LogIn(make(), true, info);
        }

        // Accounts holding the statistic, highest first (ties in creation order).
        internal static List<PlayFabAccount> Ranked(string statistic)
        {
            return accounts.Where(a => a.Statistics.ContainsKey(statistic))
                .OrderByDescending(a => a.Statistics[statistic]).ToList();
        }
    }
}
