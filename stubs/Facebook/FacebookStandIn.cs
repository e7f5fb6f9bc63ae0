// Test control of the Facebook SDK stand-in, and the small sign-in service behind it: the user a
// test signs in and that user's friends. Only a test calls the public members here; the game
// reaches them through Facebook.Unity.FB. As the SDK does, a login's access token is kept on the
// device (in Application.persistentDataPath) and restored at FB.Init while the device's account
// (the user signed in here) is still the token's user.
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;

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

        static string userId;
        static string userName;
        static string userEmail;
        static string userPicture;
        static readonly List<Friend> friends = new List<Friend>();

        /// <summary>Signs a user into the device's Facebook: the game's next login succeeds as this user.</summary>
        public static void SignIn(string id, string name, string email, string pictureUrl, IEnumerable<Friend> friendList)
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
        }

        // ---- the service, for Facebook.Unity.FB ----

        internal static Result Login()
        {
            if (userId == null)
            {
                // The login dialog was closed: no one to sign in as.
                return new Result { RawResult = "{\"cancelled\":true}", Cancelled = true };
            }
            AccessToken.CurrentAccessToken = new AccessToken(userId);
            File.WriteAllText(TokenFile, userId);
            return Json(new JObject { ["user_id"] = userId });
        }

        /// <summary>At FB.Init: the kept token again, if its user is still signed in on the device.</summary>
        internal static void RestoreToken()
        {
            if (userId != null && File.Exists(TokenFile) && File.ReadAllText(TokenFile) == userId)
            {
                AccessToken.CurrentAccessToken = new AccessToken(userId);
            }
        }

        internal static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            File.Delete(TokenFile);
        }

        static string TokenFile
        {
            get { return Path.Combine(Application.persistentDataPath, "FacebookAccessToken"); }
        }

        internal static Result Graph(string query)
        {
            if (AccessToken.CurrentAccessToken == null)
            {
                return new Result { Error = "An active access token must be used to query information about the current user." };
            }
            switch (query.Split('?')[0].Trim('/'))
            {
                case "me":
                    JObject me = Node(userId, userName, userPicture);
                    if (!string.IsNullOrEmpty(userEmail))
                    {
                        me["email"] = userEmail;
                    }
                    return Json(me);
                case "me/friends":
                    return Json(FriendList(true));
                case "me/invitable_friends":
                    return Json(FriendList(false));
                default:
                    return new Result { Error = "Unsupported get request: " + query };
            }
        }

        internal static Result SendAppRequest(List<string> to)
        {
            if (AccessToken.CurrentAccessToken == null)
            {
                return new Result { Error = "An active access token must be used to send app requests." };
            }
            if (to.Count == 0)
            {
                // No friend selector here: with no one named, the dialog closes unsent.
                return new Result { RawResult = "{\"cancelled\":true}", Cancelled = true };
            }
            return Json(new JObject { ["to"] = new JArray(to.ToArray()) });
        }

        static Result Json(JObject body)
        {
            return new Result { RawResult = body.ToString(Newtonsoft.Json.Formatting.None) };
        }

        static JObject FriendList(bool installed)
        {
            JArray data = new JArray();
            foreach (Friend friend in friends)
            {
                if (friend.Installed == installed)
                {
                    data.Add(Node(friend.Id, friend.Name, friend.PictureUrl));
                }
            }
            return new JObject { ["data"] = data };
        }

        static JObject Node(string id, string name, string pictureUrl)
        {
            return new JObject
            {
                ["id"] = id,
                ["name"] = name,
                ["picture"] = new JObject { ["data"] = new JObject { ["url"] = pictureUrl ?? string.Empty } }
            };
        }
    }
}
