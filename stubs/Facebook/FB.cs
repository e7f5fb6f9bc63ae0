// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in, Graph requests, app requests
// and app events. Not the real SDK and no network: the sign-in service is a user a test signs in
// (UnityStandIn.FacebookStandIn); with none, a login answers "cancelled". The access token is kept
// on the device and restored at Init. Answers come on a later frame, as the real SDK's do.
using System.Collections.Generic;
using StandInSupport;
using UnityStandIn;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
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
        internal AccessToken(string userId)
        {
            UserId = userId;
        }

        /// <summary>The token of the signed-in user, or null.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
    }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    internal class Result : ILoginResult, IGraphResult, IAppRequestResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>Succeeds on a later frame, with the token kept on the device if its user is still signed in.</summary>
        public static void Init(InitDelegate onInitComplete = null)
        {
            StandInDispatcher.NextFrame("FB.Init", () =>
            {
                FacebookStandIn.RestoreToken();
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            StandInDispatcher.NextFrame("FB.LogInWithReadPermissions", () =>
            {
                Result result = FacebookStandIn.Login();
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void LogOut()
        {
            FacebookStandIn.LogOut();
        }

        /// <summary>
        /// A Graph request, answered from the signed-in user: "/me", "/me/friends" and
        /// "/me/invitable_friends", each node with its id, name, picture (and the user's email).
        /// Anything else, or nobody signed in, answers an error.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            StandInDispatcher.NextFrame("FB.API " + query, () =>
            {
                Result result = FacebookStandIn.Graph(query);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        /// <summary>Sends an app request (invite or gift) from the signed-in user to the friends named.</summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> recipients = new List<string>(to ?? new string[0]);
            StandInDispatcher.NextFrame("FB.AppRequest", () =>
            {
                Result result = FacebookStandIn.SendAppRequest(recipients);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void ActivateApp()
        {
            StandInLog.Print("Facebook", "fb_mobile_activate_app");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            StandInLog.Print("Facebook", logEvent, parameters);
        }
    }
}
