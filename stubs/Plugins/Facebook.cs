// Stand-in for the Facebook SDK for Unity (a sign-in service; nothing is sent anywhere).
// The account that signs in comes from the FB_ACCOUNT setting, `id,first_name,last_name,email`;
// with none set, login is cancelled. Callbacks are called at once.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// Only GET exists here; the SDK's HttpMethod also has POST and DELETE.
    /// </summary>
    public enum HttpMethod
    {
        GET
    }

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

    public interface IShareResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    // One result class for every kind of call; ToString() is the JSON body.
    internal class Result : ILoginResult, IGraphResult, IShareResult, IAppInviteResult
    {
        private readonly string text;

        public Result(JObject body, string error = null, bool cancelled = false)
        {
            text = body.ToString(Formatting.None);
            ResultDictionary = ToDictionary(body);
            Error = error;
            Cancelled = cancelled;
        }

        public string Error { get; private set; }
        public bool Cancelled { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }

        public override string ToString()
        {
            return text;
        }

        // Objects become Dictionary<string, object>, arrays List<object>, values their .NET value.
        private static Dictionary<string, object> ToDictionary(JObject obj)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            foreach (JProperty property in obj.Properties())
            {
                dictionary[property.Name] = ToObject(property.Value);
            }
            return dictionary;
        }

        private static object ToObject(JToken token)
        {
            if (token is JObject obj)
            {
                return ToDictionary(obj);
            }
            if (token is JArray array)
            {
                List<object> list = new List<object>();
                foreach (JToken item in array)
                {
                    list.Add(ToObject(item));
                }
                return list;
            }
            return ((JValue)token).Value;
        }
    }

    /// <summary>
    /// Only UserId and Permissions are kept; the SDK's token also carries TokenString and
    /// ExpirationTime, among others.
    /// </summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }

        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        // The signed-in account's fields (id, first_name, last_name, email); null when signed out.
        private static Dictionary<string, string> account;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return account != null; }
        }

        /// <summary>
        /// onHideUnity and authResponse are ignored, and initialising never fails.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Empty here; the SDK logs an app activation event to Facebook from this call.
        /// </summary>
        public static void ActivateApp()
        {
        }

        /// <summary>
        /// Every requested permission comes back granted and no dialog is shown; with the SDK, the
        /// user approves or declines them in a login dialog.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result result;
            Dictionary<string, string> configured = ReadAccountSetting();
            if (configured == null)
            {
                result = new Result(new JObject { ["cancelled"] = true }, null, true);
            }
            else
            {
                account = configured;
                List<string> granted = new List<string>(permissions ?? new string[0]);
                AccessToken.CurrentAccessToken = new AccessToken(account["id"], granted);
                result = new Result(new JObject
                {
                    ["user_id"] = account["id"],
                    ["granted_permissions"] = new JArray(granted)
                });
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        // Answers "me" and "me?fields=a,b,c" with the signed-in account's fields.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            Result result;
            string path = query;
            string fields = "id";
            int questionMark = query.IndexOf('?');
            if (questionMark >= 0)
            {
                path = query.Substring(0, questionMark);
                foreach (string parameter in query.Substring(questionMark + 1).Split('&'))
                {
                    if (parameter.StartsWith("fields=", StringComparison.Ordinal))
                    {
                        fields = Uri.UnescapeDataString(parameter.Substring("fields=".Length));
                    }
                }
            }
            path = path.Trim('/');

            if (account == null)
            {
                result = ErrorResult("An active access token must be used to query information about the current user.");
            }
            else if (path != "me")
            {
                result = ErrorResult("Unsupported request: " + query);
            }
            else
            {
                JObject body = new JObject();
                foreach (string field in fields.Split(','))
                {
                    string value;
                    if (account.TryGetValue(field.Trim(), out value))
                    {
                        body[field.Trim()] = value;
                    }
                }
                result = new Result(body);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            account = null;
            AccessToken.CurrentAccessToken = null;
        }

        // Nothing is posted anywhere: the share is logged, and the callback (if any) gets a plain result.
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            UnityEngine.Debug.Log("FB.FeedShare " + link);
            if (callback != null)
            {
                callback(new Result(new JObject()));
            }
        }

        private static Result ErrorResult(string message)
        {
            return new Result(new JObject { ["error"] = new JObject { ["message"] = message } }, message);
        }

        // FB_ACCOUNT = `id,first_name,last_name,email`; null when unset or empty.
        private static Dictionary<string, string> ReadAccountSetting()
        {
            string setting = Environment.GetEnvironmentVariable("FB_ACCOUNT");
            if (string.IsNullOrWhiteSpace(setting))
            {
                return null;
            }
            string[] parts = setting.Split(',');
            string[] names = { "id", "first_name", "last_name", "email" };
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i < names.Length; i++)
            {
                fields[names[i]] = i < parts.Length ? parts[i].Trim() : "";
            }
            return fields;
        }
    }
}
