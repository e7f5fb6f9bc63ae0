/*
 * Connects game code to a Firebase backend and to HTTP endpoints. It builds per-player database
 * paths as androidUserInfo/{FBUserID}/... and androidGift/{FBUserID}, and hands them to the static
 * FireBaseGragh helper, filling the payloads from FacebookController, DataManager and PlayerScore.
 * Gift sending and the friend check post Unity WWWForm requests from coroutines, so this component
 * must sit on an active GameObject. Reads return through callbacks, so fields such as
 * invitedSuccessCount and inviteReward change only when those callbacks run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Firebase;
using DG.Tweening;
using Newtonsoft.Json;
using Firebase.Storage;
using Firebase.Database;

public class FireBaseController : MonoBehaviour {

    static FireBaseController _instance = null;

    public static FireBaseController Instance
    {
        get
        {
            // The lookup runs only while nothing is cached. If the scene has no
            // FireBaseController, FindObjectOfType returns null and every access searches again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<FireBaseController>();
            }
            return FireBaseController._instance;
        }
    }

    /// <summary>
    /// Backing flag that starts as true. It counts only after every precondition in the isLogIn
    /// getter passes.
    /// </summary>
    private bool IsLogin = true;
    public bool isLogIn
    {
        set
        {
            IsLogin = value;
        }
        get
        {
            // Any one failed check yields false whatever IsLogin holds: missing data or storage
            // handles, no network, or both friend lists empty. For example, with 3 invitable
            // friends, 0 listed friends and a connection, the getter returns IsLogin.
            if (FireBaseGragh.data == null || FireBaseGragh.storage == null || (FacebookController.InvitableFriends.Count == 0 && FacebookController.listFriend.Count == 0)
                || !IronSourceAgent.GetNetReachAble())
            {
                return false;
            }
            return IsLogin;
        }
    }
    public int invitedSuccessCount;
    public List<string> inviteReward = new List<string>();
    public bool sendInviteGift;

    #region Monobehaviour

    void Awake()
    {
        // Runs when the component loads, so the static helper is initialised before other scripts
        // normally call through Instance.
        FireBaseGragh.Init();
    }

    #endregion

    public void DownloadFromFirebaseStorage(string uploadName, string pathToSave)
    {
        FireBaseGragh.DownloadFromFirebaseStorage(uploadName, pathToSave);
    }

    public void UploadFileFirebaseStorage(string filePath, string uploadName, Action<string> downloadUrl = null)
    {
        FireBaseGragh.UploadFileFirebaseStorage(filePath, uploadName, downloadUrl);
    }

    /// <summary>
    /// 上传分数到公共数据库
    /// </summary>
    public void UploadScore(string data)
    {
        // Sends four separate value writes, one per child, rather than the single merged update
        // that UploadMyData makes. Score comes from the argument, and the progress values come
        // from the current LevelData.
        FireBaseGragh.UploadValueToFirebaseData(string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "score"), data);
        FireBaseGragh.UploadValueToFirebaseData(string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "world"), DataManager.Instance.LevelData.UnlockedWorld.ToString());
        FireBaseGragh.UploadValueToFirebaseData(string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "subWorld"), DataManager.Instance.LevelData.UnlockedSubWorld.ToString());
        FireBaseGragh.UploadValueToFirebaseData(string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "level"), DataManager.Instance.LevelData.UnlockedLevel.ToString());
    }

    public void UploadJsonToFirebaseData(string dataPath, string json, Action<bool> action = null)
    {
        FireBaseGragh.UploadJsonToFirebaseData(dataPath, json, action);
    }

    public void UploadValueToFirebaseData(string dataPath, string value)
    {
        FireBaseGragh.UploadValueToFirebaseData(dataPath, value);
    }

    /// <summary>
    /// 获取玩家的数据
    /// </summary>
    public void GetFriendsItem(string userID, Action<string> result)
    {
        FireBaseGragh.GetJsonFormFirebaseData(string.Format("{0}/{1}", "androidUserInfo", userID), result);
    }

    public void GetDataFormPath(string path, Action<string> result)
    {
        FireBaseGragh.GetDataFormFirebaseData(path, result);
    }

    public void UploadMyData(Action<bool> action = null)
    {
        // All values are strings, including the numeric score and progress, matching the string
        // fields that AddMyItem2FriendList and FBFriendItem use.
        Dictionary<string, object> data = new Dictionary<string, object>()
        {
            {"id", FacebookController.FBUserID},
            {"name", FacebookController.FBUsername},
            {"photoUrl", FacebookController.playerImgUrl},
            {"score", PlayerScore.All_PlayerScore.ToString()},
            {"world", DataManager.Instance.LevelData.UnlockedWorld.ToString()},
            {"subWorld", DataManager.Instance.LevelData.UnlockedSubWorld.ToString()},
            {"level", DataManager.Instance.LevelData.UnlockedLevel.ToString()}
        };

        // An update of children under the player's node, so keys not listed here, such as
        // sentInvited or playerAi, are left in place.
        FireBaseGragh.UpdateChildrenAsyncToFirebaseData(string.Format("{0}/{1}", "androidUserInfo", FacebookController.FBUserID), data, action);
    }

    public void UploadInviteFriend(List<string> friends, Action<bool> action = null)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        for (int i = 0; i < friends.Count; i++)
        {
            // The guard keeps Dictionary.Add from throwing on a repeated id. For example,
            // ["a","b","a"] becomes {"a":"sendSuccess","b":"sendSuccess"}.
            if (!data.ContainsKey(friends[i]))
            {
                data.Add(friends[i], "sendSuccess");
            }
        }

        Debug.Log("sentInvited:" + JsonConvert.SerializeObject(data));

        // Merged under sentInvited, so ids recorded earlier keep their stored status rather than
        // being cleared.
        FireBaseGragh.UpdateChildrenAsyncToFirebaseData(string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "sentInvited"), data, action);
    }

    public void InvitedSuccessCount(List<string> friendsId)
    {
        string path = string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "sentInvited");

        FireBaseGragh.GetJsonFormFirebaseData(path, (result) =>
        {
            // Nothing recorded yet (no invite sent) counts nothing.
            if (result == null)
                return;
            // The stored node is expected to be a flat map from friend id to status string.
            Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);

            // Only ids present in both friendsId and the stored map count. "sendSuccess" counts
            // and is also queued in inviteReward, "setReward" counts only, and any other status is
            // ignored. For example, friendsId [a,b,c] with {a:sendSuccess, b:setReward} adds 2 to
            // invitedSuccessCount and adds a to inviteReward. Nothing here resets either field, so
            // a second call adds to the earlier totals.
            for (int i = 0; i < friendsId.Count; i++)
            {
                if (data.ContainsKey(friendsId[i]))
                {
                    if (data[friendsId[i]].Equals("sendSuccess"))
                    {
                        inviteReward.Add(friendsId[i]);
                        invitedSuccessCount++;
                    }
                    else if (data[friendsId[i]].Equals("setReward"))
                    {
                        invitedSuccessCount++;
                    }
                }
            }
        });
    }

    public void SendInviteRewardEmail()
    {
    }

    /// <summary>
    /// 获得礼物数据
    /// </summary>
    public void GetGiftData(Action<string> result)
    {
        FireBaseGragh.GetJsonFormFirebaseData(string.Format("{0}/{1}", "androidGift", FacebookController.FBUserID), result);
    }

    public void UpdateGifts(Action<bool> reqAction = null)
    {
        // Serialises the whole FacebookController.Gifts value and writes it as JSON at the same
        // path that GetGiftData reads and GetGiftPath returns.
        string json = JsonConvert.SerializeObject(FacebookController.Gifts);

        UploadJsonToFirebaseData(string.Format("{0}/{1}", "androidGift", FacebookController.FBUserID), json, reqAction);
    }

    public string GetGiftPath()
    {
        return string.Format("{0}/{1}", "androidGift", FacebookController.FBUserID);
    }

    public string GetUserInfoPath(string data = "")
    {
        // Only the empty string gives the bare user node. Passing null fails this test, and
        // string.Format renders null as empty, which gives "androidUserInfo/{id}/".
        if (data == string.Empty)
        {
            return string.Format("{0}/{1}", "androidUserInfo", FacebookController.FBUserID);
        }

        return string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, data);
    }

    public void SendInvitedGift(string fromFBid, string type, Action<bool> reqAction = null)
    {
        // fromFBid must resolve to a known friend, because that friend's name and photoUrl are
        // read below.
        FBFriendItem friendData = FacebookController.GetFriendByID(fromFBid);

        string _url = "https://functions.example/sendGift?";

        WWWForm _requestForm = new WWWForm();

        // The field roles are the reverse of SendNormalGift. Here id is the current player, while
        // friend, name and photoUrl describe the other player.
        _requestForm.AddField("id", FacebookController.FBUserID);
        _requestForm.AddField("friend", fromFBid);
        _requestForm.AddField("name", friendData.name);
        _requestForm.AddField("title", "gift");
        _requestForm.AddField("type", type);
        _requestForm.AddField("des", "normal");
        _requestForm.AddField("time", CUtils.GetTimeStamp().ToString());
        _requestForm.AddField("photoUrl", friendData.photoUrl);

        StartCoroutine(SendGet(_url, _requestForm, reqAction));
    }

    //普通send礼物
    public void SendNormalGift(string toFBid, string type, Action<bool> reqAction = null)
    {
        string pramData = "";

        string _url = "https://functions.example/sendGift?";

        WWWForm _requestForm = new WWWForm();

        // id is the recipient, while friend, name and photoUrl describe the current player as
        // sender.
        _requestForm.AddField("id", toFBid);
        _requestForm.AddField("friend", FacebookController.FBUserID);
        _requestForm.AddField("name", FacebookController.FBUsername);
        _requestForm.AddField("title", "gift");
        _requestForm.AddField("type", type);
        _requestForm.AddField("des", "normal");
        _requestForm.AddField("time", CUtils.GetTimeStamp().ToString());
        _requestForm.AddField("photoUrl", FacebookController.playerImgUrl);

        StartCoroutine(SendGet(_url, _requestForm, reqAction));

        // Rebuilds the same fields as a query string only for the log line below. The request
        // itself uses the form, which carries its own timestamp.
        pramData += "id=" + toFBid;
        pramData += "&friend=" + FacebookController.FBUserID;
        pramData += "&name=" + FacebookController.FBUsername;
        pramData += "&title=gift";
        pramData += "&type=" + type;
        pramData += "&des=normal";
        pramData += "&time=" + CUtils.GetTimeStamp();
        pramData += "&photoUrl=" + FacebookController.playerImgUrl;

        Debug.LogError(_url + pramData);
    }

    IEnumerator SendGet(string _url, WWWForm formData, Action<bool> reqAction = null)
    {
        // WWW given a WWWForm sends a POST with the form fields, whatever the method name
        // suggests.
        WWW _getData = new WWW(_url, formData);

        Debug.Log(_url);

        yield return _getData;

        // reqAction receives false on any transport or HTTP error and true otherwise. The success
        // report fires only on the true path, after the callback.
        if (_getData.error != null)
        {
            Debug.Log("发送失败" + _getData.error);

            if (reqAction != null)
            {
                reqAction(false);
            }
        }
        else
        {
            Debug.Log("发送成功" + _getData.text);

            if (reqAction != null)
            {
                reqAction(true);
            }

            UnityReportData.FBSendGiftSuccess();
        }
    }

    public void CheckFakeFriends(string json)
    {
        Debug.Log("CheckFakeFriends");

        // No callback is passed, so SendCheck's reqAction is always null on this path.
        StartCoroutine(SendCheck(json));
    }

    IEnumerator SendCheck(string json, Action<bool> reqAction = null)
    {
        string _url = "https://functions.example/checkFriends";

        WWWForm form = new WWWForm();

        form.AddField("msg", json);

        WWW _getData = new WWW(_url, form);

        yield return _getData;

        if (_getData.error != null)
        {
            Debug.Log("发送失败" + _getData.error);

            if (reqAction != null)
            {
                reqAction(false);
            }
        }
        else
        {
            Debug.Log("发送成功" + _getData.text);

            // The playerAi node is read only after the check request succeeds, so a failed post
            // leaves the friend list unchanged.
            GetFakeFriends();

            if (reqAction != null)
            {
                reqAction(true);
            }
        }
    }

    void GetFakeFriends()
    {
        string path = string.Format("{0}/{1}/{2}", "androidUserInfo", FacebookController.FBUserID, "playerAi");

        // Reads androidUserInfo/{id}/playerAi and passes the raw JSON to PlayAICallback.
        FireBaseGragh.GetJsonFormFirebaseData(path, PlayAICallback);

        Debug.Log(path);
    }

    void PlayAICallback(string result)
    {
        List<FBFriendItem> data = JsonConvert.DeserializeObject<List<FBFriendItem>>(result);

        // Null entries in the stored array are skipped. The success event fires once for each
        // added item, not once per batch.
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i] != null)
            {
                FacebookController.AddFriendItem(data[i]);

                FacebookController.TriggerOnFriendSuccess();
            }
        }
    }

    public void AddMyItem2FriendList()
    {
        // Adds the player's own entry using the same values that UploadMyData writes, so the local
        // list and the database entry agree.
        FacebookController.AddFriendItem
            (
                new FBFriendItem()
                {
                    id = FacebookController.FBUserID,
                    name = FacebookController.FBUsername,
                    photoUrl = FacebookController.playerImgUrl,
                    world = DataManager.Instance.LevelData.UnlockedWorld.ToString(),
                    subWorld = DataManager.Instance.LevelData.UnlockedSubWorld.ToString(),
                    level = DataManager.Instance.LevelData.UnlockedLevel.ToString(),
                    score = PlayerScore.All_PlayerScore.ToString()
                }
            );
    }

    IEnumerator PingConnect()
    {
        var ping = new Ping("www.google.com");

        // Polls every 0.1 s. The counter is checked before it is incremented, so the timeout
        // branch is reached after the 22nd wait, about 2.2 s.
        int nTime = 0;
        while (!ping.isDone)
        {
            yield return new WaitForSeconds(0.1f);
            if (nTime > 20)
            {
                nTime = 0;
                Debug.Log("连接失败 : " + ping.time);
                yield break;
            }
            nTime += 1;
        }

        if (ping.isDone)
        {
            // Yielding a plain int makes Unity resume on the next frame, so the success log comes
            // one frame after the ping completes.
            yield return ping.time;
            Debug.Log("连接成功");
        }

    }
}
