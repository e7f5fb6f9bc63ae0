// Test controls of the Facebook SDK stand-in, and the small sign-in service behind it: the user a
// test signs in, that user's friends and incoming app requests, and a record of what the game sent.
// Only a test calls the public members here; the game reaches them through Facebook.Unity.FB.
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Newtonsoft.Json.Linq;

namespace UnityStandIn
{
    public static class FacebookStandIn
    {
        public sealed class Friend
        {
            public Friend(string id, string name, string pictureUrl, bool installed)
            {
                Id = id;
                Name = name;
                PictureUrl = pictureUrl;
                Installed = installed;
            }

            public string Id { get; private set; }
            public string Name { get; private set; }
            public string PictureUrl { get; private set; }
            /// <summary>True: a friend who has the game (in /me/friends); false: invitable.</summary>
            public bool Installed { get; private set; }
        }

        public sealed class SentRequest
        {
            public string RequestId;
            public string Message;
            public List<string> To;
            public string Data;
            public string Title;
        }

        public sealed class AppEvent
        {
            public string Name;
            public float? ValueToSum;
            public Dictionary<string, object> Parameters;
        }

        sealed class Incoming
        {
            public string Id;
            public string FromId;
            public string FromName;
            public string Message;
            public string Data;
        }

        static string userId;
        static string userName;
        static string userEmail;
        static string userPicture;
        static readonly List<Friend> friends = new List<Friend>();
        static bool sessionOpenAtInit;
        static int requestCounter;
        static readonly List<Incoming> incoming = new List<Incoming>();
        static readonly List<SentRequest> sent = new List<SentRequest>();
        static readonly List<AppEvent> events = new List<AppEvent>();
        static readonly List<string> calls = new List<string>();

        /// <summary>
        /// Signs a user into the device's Facebook: the game's next login succeeds as this user.
        /// With <paramref name="sessionOpen"/> the game is already logged in (as after an earlier
        /// run) once FB.Init completes.
        /// </summary>
        public static void SignIn(string id, string name, string email, string pictureUrl, IEnumerable<Friend> friendList, bool sessionOpen = false)
        {
            userId = id;
            userName = name;
            userEmail = email;
            userPicture = pictureUrl;
            friends.Clear();
            if (friendList != null)
            {
                friends.AddRange(friendList);
            }
            sessionOpenAtInit = sessionOpen;
            if (sessionOpen && FB.IsInitialized)
            {
                AccessToken.CurrentAccessToken = NewToken(new[] { "public_profile", "email", "user_friends" });
            }
        }

        /// <summary>Nobody is signed in any more; the game is logged out too.</summary>
        public static void SignOut()
        {
            userId = null;
            userName = null;
            userEmail = null;
            userPicture = null;
            friends.Clear();
            incoming.Clear();
            sessionOpenAtInit = false;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>An app request (a gift or invite) that a friend sent to the signed-in user; returns its id.</summary>
        public static string AddAppRequest(string fromId, string fromName, string message, string data)
        {
            string id = NextRequestId();
            incoming.Add(new Incoming { Id = id, FromId = fromId, FromName = fromName, Message = message, Data = data });
            return id;
        }

        /// <summary>App requests the game sent, in order.</summary>
        public static IList<SentRequest> SentRequests
        {
            get { return sent.AsReadOnly(); }
        }

        /// <summary>App events the game logged (ActivateApp, LogAppEvent, LogPurchase), in order.</summary>
        public static IList<AppEvent> Events
        {
            get { return events.AsReadOnly(); }
        }

        /// <summary>Every SDK call the game made, as short lines ("Init", "API GET /me?fields=id").</summary>
        public static IList<string> Calls
        {
            get { return calls.AsReadOnly(); }
        }

        // ---- the service, for Facebook.Unity.FB ----

        internal static void Note(string call)
        {
            calls.Add(call);
        }

        internal static void RestoreSession()
        {
            if (sessionOpenAtInit && userId != null && AccessToken.CurrentAccessToken == null)
            {
                AccessToken.CurrentAccessToken = NewToken(new[] { "public_profile", "email", "user_friends" });
            }
        }

        internal static Result Login(List<string> permissions)
        {
            if (userId == null)
            {
                // The login dialog was closed: no one to sign in as.
                Result cancelled = Result.FromJson("{\"cancelled\":true,\"callback_id\":\"1\"}");
                cancelled.Cancelled = true;
                return cancelled;
            }
            List<string> granted = new List<string>(permissions);
            if (!granted.Contains("public_profile"))
            {
                granted.Insert(0, "public_profile");
            }
            AccessToken token = NewToken(granted);
            AccessToken.CurrentAccessToken = token;
            JObject body = new JObject
            {
                ["access_token"] = token.TokenString,
                ["user_id"] = token.UserId,
                ["expiration_timestamp"] = ((DateTimeOffset)token.ExpirationTime).ToUnixTimeSeconds().ToString(),
                ["permissions"] = string.Join(",", granted),
                ["granted_permissions"] = new JArray(granted.ToArray()),
                ["declined_permissions"] = new JArray(),
                ["callback_id"] = "1"
            };
            Result ok = Result.FromJson(body.ToString(Newtonsoft.Json.Formatting.None));
            ok.AccessToken = token;
            return ok;
        }

        internal static Result Graph(string query, HttpMethod method)
        {
            if (AccessToken.CurrentAccessToken == null || userId == null)
            {
                return Result.Failed("An active access token must be used to query information about the current user.");
            }
            string path = query ?? string.Empty;
            string args = string.Empty;
            int q = path.IndexOf('?');
            if (q >= 0)
            {
                args = path.Substring(q + 1);
                path = path.Substring(0, q);
            }
            path = path.Trim('/');
            string fields = Arg(args, "fields");

            if (method == HttpMethod.DELETE)
            {
                string requestId = path.Split('_')[0];
                int removed = incoming.RemoveAll(r => r.Id == requestId);
                return removed > 0 ? Json(new JObject { ["success"] = true }) : Result.Failed("Unsupported delete request.");
            }
            if (method == HttpMethod.POST)
            {
                return Result.Failed("The stand-in Graph API takes no posts: " + query);
            }
            if (path == "me" || path == userId)
            {
                return Json(UserNode(fields));
            }
            if (path == "me/friends" || path == userId + "/friends")
            {
                return Json(FriendList(true, fields));
            }
            if (path == "me/invitable_friends" || path == userId + "/invitable_friends")
            {
                return Json(FriendList(false, fields));
            }
            if (path == "me/apprequests" || path == userId + "/apprequests")
            {
                return Json(Requests());
            }
            if (path == "me/picture" || path == userId + "/picture")
            {
                if (Arg(args, "redirect") == "false")
                {
                    return Json(new JObject { ["data"] = PictureData(userPicture) });
                }
                return Result.Failed("The stand-in Graph API serves no image bytes; ask with redirect=false for the url.");
            }
            Friend known = friends.Find(f => f.Id == path);
            if (known != null)
            {
                return Json(FriendNode(known, fields));
            }
            return Result.Failed("Unsupported get request: " + query);
        }

        internal static Result SendAppRequest(string message, List<string> to, string data, string title)
        {
            if (AccessToken.CurrentAccessToken == null || userId == null)
            {
                return Result.Failed("An active access token must be used to send app requests.");
            }
            if (to.Count == 0)
            {
                // No friend selector here: with no one named, the dialog closes unsent.
                Result cancelled = Result.FromJson("{\"cancelled\":true}");
                cancelled.Cancelled = true;
                return cancelled;
            }
            string id = NextRequestId();
            sent.Add(new SentRequest { RequestId = id, Message = message, To = new List<string>(to), Data = data, Title = title });
            Result ok = Json(new JObject { ["request"] = id, ["to"] = new JArray(to.ToArray()) });
            ok.RequestID = id;
            ok.To = new List<string>(to);
            return ok;
        }

        internal static void LogEvent(string name, float? valueToSum, Dictionary<string, object> parameters)
        {
            events.Add(new AppEvent { Name = name, ValueToSum = valueToSum, Parameters = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters) });
            List<string> parts = new List<string>();
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> kv in parameters)
                {
                    parts.Add(kv.Key + "=" + kv.Value);
                }
            }
            Console.WriteLine("[Facebook] " + name + (valueToSum.HasValue ? " " + valueToSum.Value : string.Empty) + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : string.Empty));
        }

        static AccessToken NewToken(IEnumerable<string> permissions)
        {
            DateTime now = DateTime.UtcNow;
            return new AccessToken("standin-token-" + userId, userId, now.AddDays(60), permissions, now);
        }

        static string NextRequestId()
        {
            requestCounter++;
            return (100000000000000L + requestCounter).ToString();
        }

        static Result Json(JObject body)
        {
            return Result.FromJson(body.ToString(Newtonsoft.Json.Formatting.None));
        }

        static JObject UserNode(string fields)
        {
            JObject node = new JObject();
            foreach (Field f in Field.Parse(fields, "id,name"))
            {
                switch (f.Name)
                {
                    case "id": node["id"] = userId; break;
                    case "name": node["name"] = userName; break;
                    case "first_name": node["first_name"] = FirstName(userName); break;
                    case "last_name": node["last_name"] = LastName(userName); break;
                    case "email": if (!string.IsNullOrEmpty(userEmail)) node["email"] = userEmail; break;
                    case "picture": node["picture"] = new JObject { ["data"] = PictureData(userPicture) }; break;
                    case "friends": node["friends"] = FriendList(true, f.Sub); break;
                    case "invitable_friends": node["invitable_friends"] = FriendList(false, f.Sub); break;
                }
            }
            if (node["id"] == null)
            {
                node["id"] = userId;
            }
            return node;
        }

        static JObject FriendList(bool installed, string fields)
        {
            JArray data = new JArray();
            foreach (Friend friend in friends)
            {
                if (friend.Installed == installed)
                {
                    data.Add(FriendNode(friend, fields));
                }
            }
            JObject list = new JObject { ["data"] = data, ["paging"] = new JObject() };
            if (installed)
            {
                list["summary"] = new JObject { ["total_count"] = data.Count };
            }
            return list;
        }

        static JObject FriendNode(Friend friend, string fields)
        {
            JObject node = new JObject();
            foreach (Field f in Field.Parse(fields, "id,name"))
            {
                switch (f.Name)
                {
                    case "id": node["id"] = friend.Id; break;
                    case "name": node["name"] = friend.Name; break;
                    case "first_name": node["first_name"] = FirstName(friend.Name); break;
                    case "last_name": node["last_name"] = LastName(friend.Name); break;
                    case "picture": node["picture"] = new JObject { ["data"] = PictureData(friend.PictureUrl) }; break;
                }
            }
            if (node["id"] == null)
            {
                node["id"] = friend.Id;
            }
            return node;
        }

        static JObject Requests()
        {
            JArray data = new JArray();
            foreach (Incoming r in incoming)
            {
                data.Add(new JObject
                {
                    ["id"] = r.Id + "_" + userId,
                    ["application"] = new JObject { ["name"] = "Word game", ["id"] = "0" },
                    ["to"] = new JObject { ["id"] = userId, ["name"] = userName },
                    ["from"] = new JObject { ["id"] = r.FromId, ["name"] = r.FromName },
                    ["message"] = r.Message,
                    ["data"] = r.Data,
                    ["created_time"] = "2018-01-01T00:00:00+0000"
                });
            }
            return new JObject { ["data"] = data, ["paging"] = new JObject() };
        }

        static JObject PictureData(string url)
        {
            return new JObject { ["is_silhouette"] = string.IsNullOrEmpty(url), ["url"] = url ?? string.Empty };
        }

        static string FirstName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            int space = name.IndexOf(' ');
            return space < 0 ? name : name.Substring(0, space);
        }

        static string LastName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            int space = name.LastIndexOf(' ');
            return space < 0 ? string.Empty : name.Substring(space + 1);
        }

        static string Arg(string args, string key)
        {
            foreach (string pair in args.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq);
                if (Uri.UnescapeDataString(k) == key)
                {
                    return eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            return null;
        }

        /// <summary>One requested field: "friends.limit(5){id,name}" is friends with sub-fields id,name.</summary>
        sealed class Field
        {
            public string Name;
            public string Sub;

            public static List<Field> Parse(string fields, string fallback)
            {
                List<Field> result = new List<Field>();
                foreach (string part in SplitTop(string.IsNullOrEmpty(fields) ? fallback : fields))
                {
                    string p = part.Trim();
                    if (p.Length == 0)
                    {
                        continue;
                    }
                    int end = 0;
                    while (end < p.Length && (char.IsLetterOrDigit(p[end]) || p[end] == '_'))
                    {
                        end++;
                    }
                    Field f = new Field { Name = p.Substring(0, end) };
                    int brace = p.IndexOf('{');
                    if (brace >= 0 && p.EndsWith("}"))
                    {
                        f.Sub = p.Substring(brace + 1, p.Length - brace - 2);
                    }
                    else
                    {
                        int sub = p.IndexOf(".fields(", StringComparison.Ordinal);
                        if (sub >= 0)
                        {
                            int close = FindClose(p, sub + 7);
                            f.Sub = p.Substring(sub + 8, close - sub - 8);
                        }
                    }
                    result.Add(f);
                }
                return result;
            }

            static int FindClose(string s, int open)
            {
                int depth = 0;
                for (int i = open; i < s.Length; i++)
                {
                    if (s[i] == '(' || s[i] == '{') depth++;
                    if (s[i] == ')' || s[i] == '}')
                    {
                        depth--;
                        if (depth == 0)
                        {
                            return i;
                        }
                    }
                }
                return s.Length;
            }

            static List<string> SplitTop(string s)
            {
                List<string> parts = new List<string>();
                int depth = 0;
                int start = 0;
                for (int i = 0; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c == '(' || c == '{') depth++;
                    else if (c == ')' || c == '}') depth--;
                    else if (c == ',' && depth == 0)
                    {
                        parts.Add(s.Substring(start, i - start));
                        start = i + 1;
                    }
                }
                parts.Add(s.Substring(start));
                return parts;
            }
        }
    }
}

namespace Facebook.Unity
{
    /// <summary>JSON text to the plain objects a Facebook result dictionary holds.</summary>
    internal static class FacebookJson
    {
        internal static object ToPlain(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                return Firebase.Database.DatabaseTree.Plain(JToken.Parse(json));
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        internal static string ErrorBody(string message)
        {
            JObject error = new JObject { ["error"] = new JObject { ["message"] = message, ["type"] = "OAuthException", ["code"] = 2500 } };
            return error.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
