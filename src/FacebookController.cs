/*
 * Holds the game's Facebook state in static fields shared by all code and kept across scene loads:
 * friends keyed by id, scores, invitable friends, gifts and profile data. Awake sets Instance and
 * starts SDK init, which resumes a saved login; the init callback and the login completion both go
 * through the same sequence: clear the friend, invitable and gift lists, then request player info,
 * invitable friends, friends and app requests. Friend lookups filter listFriend by world, subworld
 * or level, and registered IFBListener objects are notified in order through
 * TriggerOnFriendSuccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Facebook.Unity;
using System.Runtime.Hosting;

public class FacebookController : MonoBehaviour
{
    public static FacebookController Instance = null;

    public static string FBUsername = string.Empty;
    public static string FBUserID = string.Empty;
    public static string playerImgUrl= string.Empty;
    /// <summary>
    /// Keyed by friend id; when the same id is added twice, the first item is kept.
    /// </summary>
    public static Dictionary<string, FBFriendItem> listFriend = new Dictionary<string, FBFriendItem>();
    /// <summary>
    /// Assigning Scores always sets ScoresReady, even when the value is null, and nothing shown
    /// resets the flag.
    /// </summary>
    public static List<FBFriendItem> Scores
    {
        get
        {
            return s_scores;
        }
        set
        {
            s_scores = value;
            ScoresReady = true;
        }
    }
    public static bool ScoresReady = false;
    public FBFriendData friendData;

    public static bool FacebookFriendLoad = false;
    public static Dictionary<string, Texture> FriendImages = new Dictionary<string, Texture>();
    public static Texture FBUserTexture;
    public static List<FBFriendItem> InvitableFriends = new List<FBFriendItem>();
    public static List<Gift> Gifts = new List<Gift>();
    public static bool FacebookFriendGiftLoad = false;

    private static List<FBFriendItem> s_scores;

    /// <summary>
    /// Instance is whichever controller woke last; FB.Init runs only while the SDK is not yet
    /// initialized.
    /// </summary>
    private void Awake()
    {
        Instance = this;       
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback);
        }
    }
    /// <summary>
    /// On resume (pauseStatus false) init is retried if it has not completed; in the editor this is
    /// skipped.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (Application.isEditor)
            return;

        if (!pauseStatus)
        {
            if (!FB.IsInitialized)
            {
                FB.Init(InitCallback);
            }
        }
    }
    private void InitCallback()
    {
        FBAppEvents.LaunchEvent();

        // Runs only for a session that is already logged in; the lists are cleared first so the
        // new graph results are not mixed with data from an earlier account.
        if (FB.IsLoggedIn)
        {
            ClearData();
            UnityReportData.FacebookLoginSuccess();
            FBGraph.GetPlayerInfo();
            FBGraph.GetInvitableFriends();
            FBGraph.GetFriends();
            ButtonClickFB.Instance.SetFriends();
            FBRequest.GetMyAppRequest();
        }
    }

    public void OnLoginClick()
    {
        Debug.Log("OnLoginClick");
        // Clearing before the prompt removes a previous account's lists even if this login fails.
        ClearData();
        FBLogin.PromptForLogin(OnLoginComplete);
        UnityReportData.FacebookLogin();
    }

    private void OnLoginComplete()
    {
        if (!FB.IsLoggedIn)
        {
            DialogController.instance.ShowDialog(DialogType.FBLoginFail, DialogShow.OVER_CURRENT);
            CUtils.SetPlayerFBLogined(false);
            return;
        }
        CUtils.SetPlayerFBLogined(true);
        Toast.instance.ShowMessage("Facebook Login Success!", 2);
        // While the GetFacebookLoginGift pref is false, the gift dialog replaces the current one;
        // once it is true, the invite dialog opens over the current one instead.
        if (!CPlayerPrefs.GetBool("GetFacebookLoginGift", false))
        {
            DialogController.instance.ShowDialog(DialogType.FBLoginGift, DialogShow.REPLACE_CURRENT);
        }
        else
        {
            DialogController.instance.ShowDialog(DialogType.InviteFriends, DialogShow.OVER_CURRENT);
        }
        ButtonClickFB.Instance.SetFaceBookButton(false);
        UnityReportData.FacebookLoginSuccess();
        FBGraph.GetPlayerInfo();
        FBGraph.GetInvitableFriends();
        FBGraph.GetFriends();
        ButtonClickFB.Instance.SetFriends();
        FBRequest.GetMyAppRequest();
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.FaceBookLoginedSuccessful);
    }

    public static void AddFriendItem(FBFriendItem item)
    {
        if (!listFriend.ContainsKey(item.id))
        {
            listFriend.Add(item.id, item);
        }
        // Set even when a duplicate id was skipped, so it marks that at least one friend item
        // arrived.
        FacebookFriendLoad = true;
    }

    public static void RemoveFriendItem(FBFriendItem item)
    {
        if (listFriend.ContainsKey(item.id))
            listFriend.Remove(item.id);
    }

    public static void RemoveFriendItem(string id)
    {
        if (listFriend.ContainsKey(id))
            listFriend.Remove(id);
    }

    public static List<FBFriendItem> GetFriendList()
    {
        List<FBFriendItem> listScore = new List<FBFriendItem>();
        foreach (string key in listFriend.Keys)
        {
            listScore.Add(listFriend[key]);
        }
        // Sorted ascending by GetScore, lowest first; OrderBy is stable, so ties keep the
        // dictionary's enumeration order.
        return listScore.OrderBy(x => x.GetScore()).ToList();
    }

    public static FBFriendItem GetFriendByID(string id)
    {
        // When no friend matches, a new empty FBFriendItem comes back instead of null, so callers
        // cannot test for null to detect a missing friend.
        FBFriendItem item = new FBFriendItem();
        foreach (string key in listFriend.Keys)
        {
            if (listFriend[key].id == id)
                item = listFriend[key];
        }
        return item;
    }

    public static List<FBFriendItem> GetFriendsByWorld(int world)
    {
        List<FBFriendItem> list = new List<FBFriendItem>();
        foreach (string key in listFriend.Keys)
        {
            // Convert.ToInt32 throws for a value it cannot convert, which ends the whole query
            // rather than skipping that friend.
            if (Convert.ToInt32(listFriend[key].world) == world)
                list.Add(listFriend[key]);
        }
        return list;
    }

    public static List<FBFriendItem> GetFriendsBySubworld(int world, int subWorld)
    {
        List<FBFriendItem> list = new List<FBFriendItem>();
        foreach (string key in listFriend.Keys)
        {
            if (Convert.ToInt32(listFriend[key].world) == world && Convert.ToInt32(listFriend[key].subWorld) == subWorld)
                list.Add(listFriend[key]);
        }
        return list;
    }

    public static List<FBFriendItem> GetFriendsByLevel(int world, int subWorld, int level)
    {
        List<FBFriendItem> list = new List<FBFriendItem>();
        foreach (string key in listFriend.Keys)
        {
            if (Convert.ToInt32(listFriend[key].world) == world && 
                Convert.ToInt32(listFriend[key].subWorld) == subWorld && 
                Convert.ToInt32(listFriend[key].level) == level)
                list.Add(listFriend[key]);
        }
        return list;
    }


    /// <summary>
    /// Listeners in registration order, each at most once.
    /// </summary>
    public static List<IFBListener> listListener = new List<IFBListener>();
    public static void RegisterListener(IFBListener listener)
    {
        if (!listListener.Contains(listener))
            listListener.Add(listener);
    }

    public static void RemoveListener(IFBListener listener)
    {
        if (listListener.Contains(listener))
            listListener.Remove(listener);
    }

    /// <summary>
    /// Read by index while calling, so a listener that registers or removes listeners during its
    /// callback changes which later entries run.
    /// </summary>
    public static void TriggerOnFriendSuccess()
    {
        for (int i = 0; i < listListener.Count; i++)
        {
            listListener[i].OnFBFriendGetSuccess();
        }
    }

    /// <summary>
    /// Resets only the friend, invitable and gift lists; Scores, FriendImages and the user name, id
    /// and image fields keep their values.
    /// </summary>
    private void ClearData()
    {
        listFriend.Clear();
        InvitableFriends.Clear();
        Gifts.Clear();
    }
}
