// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in, Graph requests, app requests
// and app events. Not the real SDK and no network: the sign-in service is a user a test signs in
// (UnityStandIn.FacebookStandIn); with none, a login answers "cancelled". Answers come on a later
// frame, as the real SDK's do.
using System;
using System.Collections.Generic;
using StandInSupport;
using UnityStandIn;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    /// <summary>Names of Facebook's standard app events.</summary>
    public static class AppEventName
    {
        public const string AchievedLevel = "fb_mobile_level_achieved";
    }

    /// <summary>Names of Facebook's standard app event parameters.</summary>
    public static class AppEventParameterName
    {
        public const string Level = "fb_level";
    }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions, DateTime? lastRefresh)
        {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
            Permissions = new List<string>(permissions ?? new string[0]);
            LastRefresh = lastRefresh;
        }

        /// <summary>The token of the signed-in user, or null.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
        public DateTime? LastRefresh { get; private set; }
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    internal class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public IList<object> ResultList { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }

        /// <summary>A result whose body is the JSON text; ResultDictionary is that JSON as plain objects.</summary>
        internal static Result FromJson(string json)
        {
            Result r = new Result { RawResult = json };
            object plain = FacebookJson.ToPlain(json);
            r.ResultDictionary = plain as IDictionary<string, object>;
            r.ResultList = plain as IList<object>;
            return r;
        }

        internal static Result Failed(string error)
        {
            string json = FacebookJson.ErrorBody(error);
            Result r = FromJson(json);
            r.Error = error;
            return r;
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>Succeeds on a later frame: the SDK is ready, and a session a test left open is restored.</summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            FacebookStandIn.Note("Init");
            StandInDispatcher.NextFrame("FB.Init", () =>
            {
                IsInitialized = true;
                FacebookStandIn.RestoreSession();
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn("LogInWithReadPermissions", permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn("LogInWithPublishPermissions", permissions, callback);
        }

        static void LogIn(string how, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> asked = new List<string>(permissions ?? new string[0]);
            FacebookStandIn.Note(how + "(" + string.Join(",", asked) + ")");
            StandInDispatcher.NextFrame("FB." + how, () =>
            {
                Result result = FacebookStandIn.Login(asked);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void LogOut()
        {
            FacebookStandIn.Note("LogOut");
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// A Graph request, answered from the signed-in user: "/me" with fields (id, name,
        /// first_name, last_name, email, picture, friends, invitable_friends), "/me/friends",
        /// "/me/invitable_friends", "/me/apprequests" and DELETE of a request id. Anything else,
        /// or nobody signed in, answers an error.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            FacebookStandIn.Note("API " + method + " " + query);
            StandInDispatcher.NextFrame("FB.API " + query, () =>
            {
                Result result = FacebookStandIn.Graph(query, method);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        /// <summary>Sends an app request (invite or gift) from the signed-in user; recorded.</summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> recipients = new List<string>(to ?? new string[0]);
            FacebookStandIn.Note("AppRequest to " + string.Join(",", recipients));
            StandInDispatcher.NextFrame("FB.AppRequest", () =>
            {
                Result result = FacebookStandIn.SendAppRequest(message, recipients, data, title);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void ActivateApp()
        {
            FacebookStandIn.LogEvent("fb_mobile_activate_app", null, null);
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            FacebookStandIn.LogEvent(logEvent, valueToSum, parameters);
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Dictionary<string, object> all = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
            all["fb_currency"] = currency ?? "USD";
            FacebookStandIn.LogEvent("fb_mobile_purchase", logPurchase, all);
        }
    }
}
