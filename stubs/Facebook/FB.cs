// Stand-in for the Facebook SDK for Unity (Facebook.Unity, no Facebook here). It answers as the service would for a user of
// its own making, created once per process (token, numeric id, name, email): log-in succeeds, FB.API answers "me" with the
// requested profile fields (name, email) and a POST with a new id, an app request goes to five made-up friends.
// Callbacks run before the call returns; each call is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
    }

    internal class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get { return false; } }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public IEnumerable<string> To { get; set; }
    }

    public static class FB
    {
        // How many friends the user picks in an app request's dialog.
        private const int FriendsPicked = 5;

        private static AccessToken user;
        private static string userName;
        private static long lastId = 100000000001000L;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init()
        {
            IsInitialized = true;
            Debug.Log("[facebook] initialised");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (user == null)
            {
                user = new AccessToken("EAAB" + Guid.NewGuid().ToString("N"), System.Random.Shared.NextInt64(100000000000000L, 999999999999999L).ToString());
                userName = "Pemain " + user.UserId.Substring(user.UserId.Length - 4);
            }
            AccessToken.CurrentAccessToken = user;
            Debug.Log("[facebook] logged in as " + userName + " (" + user.UserId + ")");
            Answer(callback, new Result
            {
                ResultDictionary = new Dictionary<string, object> { { "access_token", user.TokenString }, { "user_id", user.UserId } }
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("[facebook] logged out");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("[facebook] API " + method + " " + query);
            Result result = new Result();
            string path = query.Split('?')[0].Trim('/');
            if (!IsLoggedIn)
            {
                result.Error = "An active access token must be used to query information about the current user.";
            }
            else if (method == HttpMethod.POST)
            {
                result.ResultDictionary = new Dictionary<string, object> { { "id", NewId() }, { "post_id", user.UserId + "_" + NewId() } };
            }
            else if (path == "me")
            {
                result.ResultDictionary = Profile(query);
            }
            else
            {
                result.Error = "(#803) Some of the aliases you requested do not exist: " + path;
            }
            Answer(callback, result);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // The to, filters, excludeIds, maxRecipients, data and title arguments are never read,
            // so every request reaches FriendsPicked new ids, even one addressed to given ids or
            // capped below five. The SDK would send it to those ids and keep to the cap.
            List<string> recipients = new List<string>();
            for (int i = 0; i < FriendsPicked; i++)
            {
                recipients.Add(NewId());
            }
            Debug.Log("[facebook] app request \"" + message + "\" to " + recipients.Count + " friend(s)");
            string requestId = NewId();
            Answer(callback, new Result
            {
                To = recipients,
                ResultDictionary = new Dictionary<string, object> { { "request", requestId }, { "to", string.Join(",", recipients) } }
            });
        }

        private static Dictionary<string, object> Profile(string query)
        {
            // Only name and email can be answered here, so "me?fields=id,name" comes back without
            // the id that the Graph API includes.
            Dictionary<string, object> all = new Dictionary<string, object>
            {
                { "name", userName },
                { "email", "fb" + user.UserId + "@example.com" }
            };
            // Without "fields=" in the query, IndexOf gives -1 and the cut starts at character 6,
            // so a plain "me" throws ArgumentOutOfRangeException. The Graph API answers the same
            // query with id and name.
            string fields = query.Substring(query.IndexOf("fields=", StringComparison.Ordinal) + 7).Split('&')[0];
            Dictionary<string, object> answer = new Dictionary<string, object>();
            foreach (string field in fields.Split(','))
            {
                object value;
                if (all.TryGetValue(field.Trim(), out value))
                {
                    answer[field.Trim()] = value;
                }
            }
            return answer;
        }

        private static string NewId()
        {
            lastId++;
            return lastId.ToString();
        }

        private static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            if (callback != null)
            {
                callback(result);
            }
        }
    }
}
