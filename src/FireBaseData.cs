/*
 * Holds the Facebook player's data: id, name and picture live in FacebookController's statics and
 * are read and written through here. The panel show count and the rank gift list are kept in
 * prefs. Initilize must run first to load those values and create the fake friend list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Facebook 玩家信息、好友和礼物。登录信息、好友和收到的礼物就是 FacebookController 里的那些
/// </summary>
public class FireBaseData : IData
{
    private int m_FacebookPanelShowTimes;
    private List<Gift> m_GiftList;

    public void Initilize()
    {
        m_FacebookPanelShowTimes = CPlayerPrefs.GetInt("FacebookPanelShowTimes");
        // Restores the saved id into the static, or an empty string when none is stored.
        FacebookController.FBUserID = CPlayerPrefs.GetString("FBUserID", string.Empty);
        // When the helper gives null the list starts empty, so giftList is not null after
        // Initilize.
        m_GiftList = CUtils.GetPlayerDataPlayerPrefs<List<Gift>>("RankGiftList") ?? new List<Gift>();
        FakeFriends = new List<FBFriendItem>();
    }

    /// <summary>
    /// 保存在本地：启动同步在 Login 开始时就要用，早于 Facebook 初始化
    /// </summary>
    public string FBUserID
    {
        get { return FacebookController.FBUserID; }
        set
        {
            FacebookController.FBUserID = value;
            CPlayerPrefs.SetString("FBUserID", value);
        }
    }

    public string FBUsername
    {
        get { return FacebookController.FBUsername; }
        set { FacebookController.FBUsername = value; }
    }

    public string FaceBookImageUrl
    {
        get { return FacebookController.playerImgUrl; }
        set { FacebookController.playerImgUrl = value; }
    }

    /// <summary>
    /// Kept only in memory, unlike the id, so it stays null until set.
    /// </summary>
    public string FBUserEmail { get; set; }

    /// <summary>
    /// 今天弹过几次 Facebook 登录奖励面板
    /// </summary>
    public int FacebookPanelShowTimes
    {
        get { return m_FacebookPanelShowTimes; }
        set
        {
            m_FacebookPanelShowTimes = value;
            CPlayerPrefs.SetInt("FacebookPanelShowTimes", value);
        }
    }

    /// <summary>
    /// 好友，按 id
    /// </summary>
    public Dictionary<string, FBFriendItem> listFriend
    {
        get { return FacebookController.listFriend; }
    }

    /// <summary>
    /// 地图上陪伴未登录玩家的假好友
    /// </summary>
    public List<FBFriendItem> FakeFriends { get; private set; }

    /// <summary>
    /// 好友数据已从 Firebase 下载完
    /// </summary>
    public bool FireBaseFriendDownLoadFinished { get; set; }

    /// <summary>
    /// 好友送来的礼物（Firebase androidGift 节点）
    /// </summary>
    public List<Gift> Gifts
    {
        get { return FacebookController.Gifts; }
        set { FacebookController.Gifts = value; }
    }

    /// <summary>
    /// 排行奖励礼物，保存在本地
    /// </summary>
    public List<Gift> giftList
    {
        // Returns the live list; changes made through it persist only when SaveGiftList runs.
        get { return m_GiftList; }
    }

    public void SaveGiftList()
    {
        // Writes the whole list as JSON under the same key Initilize reads it from.
        CPlayerPrefs.SetString("RankGiftList", JsonConvert.SerializeObject(m_GiftList));
    }
}
