using System.Collections.Generic;
using BetaLog;
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Graph requests for the signed-in player: their profile, the friends who play (with the progress
/// each stored under "androidUserInfo/{id}") and the friends who can be invited; and the invites.
/// </summary>
public static class FBGraph
{
    /// <summary>
    /// Fills the player's id, name, email and picture url, then fires FaceBookUserInfoLoaded.
    /// </summary>
    public static void GetPlayerInfo()
    {
        FB.API("/me?fields=id,name,email,picture", HttpMethod.GET, result =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Log.Info("Facebook player info failed: " + result.Error);
                return;
            }
            JObject me = JObject.Parse(result.RawResult);
            FireBaseData user = AppFacade.Instance.GetDataManager().FireBaseData;
            user.FBUserID = (string)me["id"];
            user.FBUsername = (string)me["name"];
            user.FaceBookImageUrl = PictureUrl(me);
            user.FBUserEmail = (string)me["email"];
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.FaceBookUserInfoLoaded);
        });
    }

    /// <summary>
    /// Fills FacebookController.InvitableFriends, then fires FacebookInviteFriendData.
    /// </summary>
    public static void GetInvitableFriends()
    {
        FB.API("/me/invitable_friends?fields=id,name,picture", HttpMethod.GET, result =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Log.Info("Facebook invitable friends failed: " + result.Error);
                return;
            }
            FacebookController.InvitableFriends.Clear();
            foreach (JToken friend in JObject.Parse(result.RawResult)["data"])
            {
                FacebookController.InvitableFriends.Add(new FBFriendItem { id = (string)friend["id"], name = (string)friend["name"], photoUrl = PictureUrl(friend) });
            }
            EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.FacebookInviteFriendData);
        });
    }

    /// <summary>
    /// Adds each friend who plays to the friend list from the progress they stored (a friend with
    /// none stored is left out). When every friend is read, the download counts as finished and the
    /// friend listeners are told. Also counts the invited friends who now play.
    /// </summary>
    public static void GetFriends()
    {
        FB.API("/me/friends?fields=id", HttpMethod.GET, result =>
        {
            if (!string.IsNullOrEmpty(result.Error))
            {
                Log.Info("Facebook friends failed: " + result.Error);
                return;
            }
            List<string> ids = new List<string>();
            foreach (JToken friend in JObject.Parse(result.RawResult)["data"])
            {
                ids.Add((string)friend["id"]);
            }
            int left = ids.Count;
            if (left == 0)
            {
                FriendsDownloaded();
            }
            foreach (string id in ids)
            {
                FireBaseGragh.GetJsonFormFirebaseData(string.Format("{0}/{1}", "androidUserInfo", id), json =>
                {
                    FBFriendItem item = JsonConvert.DeserializeObject<FBFriendItem>(json);
                    if (item != null)
                    {
                        item.id = id;
                        FacebookController.AddFriendItem(item);
                    }
                    if (--left == 0)
                    {
                        FriendsDownloaded();
                    }
                }, (code, error) =>
                {
                    if (--left == 0)
                    {
                        FriendsDownloaded();
                    }
                });
            }
            FireBaseController.Instance.InvitedSuccessCount(ids);
        });
    }

    /// <summary>
    /// Sends the invite to the friends with these ids; once sent, uploadRecord records them under
    /// the player's "sentInvited" so an invite that turns into a player counts toward the rewards.
    /// </summary>
    public static void InviteFriendsWithIDs(List<string> ids, bool uploadRecord)
    {
        List<string> invited = new List<string>(ids);
        FB.AppRequest("Come and play this word game with me!", invited, null, null, null, "invite", "Invite", result =>
        {
            if (!string.IsNullOrEmpty(result.Error) || result.Cancelled)
            {
                return;
            }
            if (uploadRecord)
            {
                FireBaseController.Instance.UploadInviteFriend(invited);
            }
        });
    }

    static void FriendsDownloaded()
    {
        AppFacade.Instance.GetDataManager().FireBaseData.FireBaseFriendDownLoadFinished = true;
        FacebookController.TriggerOnFriendSuccess();
    }

    static string PictureUrl(JToken node)
    {
        JToken url = node.SelectToken("picture.data.url");
        return url == null ? string.Empty : (string)url;
    }
}
