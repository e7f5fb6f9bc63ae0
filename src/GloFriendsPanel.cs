/*
 * Loads the weekly score leaderboard and fills this panel's views from it. The JSON reply comes
 * either from the copy cached on the parent GlobalRankPanel or from a download keyed by the device
 * id. The views are a recycled scrolling list, the player's own pinned card, a top-three preview
 * of last week and a countdown. GetListCallBack is the hub: it stores the parsed ScoreRankData in
 * the shared RankData, strips nulls and ranks the player, then drives the UI builders. Every
 * builder reads that same gloInfoList, so cleaning has to finish first. A pop-up path shows rank
 * rewards parsed from a config string, and a cloned preview panel lists last week's full board.
 */
#pragma warning disable 0649
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using System.Linq;

public class GloFriendsPanel : MonoBehaviour
{

    [SerializeField]
    UIWarpContent warpContent;
    /// <summary>
    /// The player's own card, pinned outside the list; GetListCallBack hides it through its
    /// CanvasGroup, and SetSelfState deactivates it when the player has no entry.
    /// </summary>
    [SerializeField]
    RankGloInfoCard selfGameObject;

    [SerializeField]
    PreviewItem[] previewItems;

    [SerializeField]
    PreViewPanel PreViewPanel;
    [SerializeField]
    Transform[] rewardGifts;
    [SerializeField]
    GameObject PreViewRewardPanel;
    [SerializeField]
    Text LastTime;
    [SerializeField]
    GameObject Loading;
    [SerializeField]
    Text myRankText;
    /// <summary>
    /// A null-free copy used only to find the player's position; the list cards read the shared
    /// gloInfoList directly.
    /// </summary>
    List<GloInfoCardModel> tempInfoList;
    /// <summary>
    /// Starts as the server's myRanking and is replaced by the player's zero-based list index when
    /// found; CreatSelf shows it plus one.
    /// </summary>
    int selfRanking = 0;
    /// <summary>
    /// Found in Start; also holds the cached raw reply so reopening the tab can skip the download.
    /// </summary>
    GlobalRankPanel parentRankPanel;
    public Animator DialogAnimators;
    [SerializeField]
    Transform PreViewRewardScrowView;

    void Start()
    {
        // Works because GlobalRankPanel parents this panel's instance under itself.
        parentRankPanel = transform.parent.GetComponent<GlobalRankPanel>();
        // The cache is used only when it is longer than 30 characters, which is stricter than the
        // 23-character check in GetListCallBack, so a cached reply of 24 to 30 characters leads to
        // a fresh download.
        if (parentRankPanel && !string.IsNullOrEmpty(parentRankPanel.tempRankInfo) && parentRankPanel.tempRankInfo.Length > 30)
        {
            GetListCallBack(parentRankPanel.tempRankInfo);
        }
        else
        {
            // The loading indicator is shown only on the download path; GetListCallBack hides it
            // after a successful parse.
            Loading.SetActive(true);
            string url = string.Format("http://rank.example/words/score/getList?deviceId={0}", AppFacade.Instance.GetDataManager().RankData.IdfaID);
            BetaLog.Log.Info("链接:" + url, null);
            // On success the body goes to GetListCallBack, which still applies its own length
            // check; on error only the toast is shown.
            AppFacade.Instance.GetDownloadManager().GetStringWithTimeOut(url, (text, responseHeaders) =>
            {
                GetListCallBack(text);
            }, (error) =>
            {
                GetListCallBackError();
            }, 3);

        }

    }

    /// <summary>
    /// A reply of 23 characters or less counts as failure. Longer text is cached on the parent
    /// once it has parsed, so a reply that fails to deserialize is fetched again on the next open.
    /// </summary>
    void GetListCallBack(string infoList)
    {
        if (infoList.Length > 23)
        {
            BetaLog.Log.Info("===>" + infoList, null);
            AppFacade.Instance.GetDataManager().RankData.ScoreRankData = Newtonsoft.Json.JsonConvert.DeserializeObject<ScoreRankData>(infoList);
            if (parentRankPanel)
                parentRankPanel.tempRankInfo = infoList;


            // Order matters: nulls must be removed before SetSelfState and CheckSelfRank, which
            // read every entry, and the index CheckSelfRank finds becomes the displayed rank, so a
            // null entry ahead of the player would shift it.
            DeleteUnUseful();
            SetSelfState();
            CheckSelfRank();



            tempInfoList = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList;
            selfRanking = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.myRanking;
            tempInfoList = tempInfoList.FindAll(x => x != null);
            tempInfoList.OrderBy(x => x.score);
            // If the player has no entry, RankData.GetcurrentWeekList receives the list and
            // selfRanking keeps the server value; otherwise selfRanking becomes the zero-based
            // index, so index 4 shows as rank 5 on the pinned card.
            GloInfoCardModel currentUserInfo = tempInfoList.Find(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
            if (currentUserInfo == null)
            {
                AppFacade.Instance.GetDataManager().RankData.GetcurrentWeekList(tempInfoList);
               
            }
            else
                selfRanking = tempInfoList.FindIndex(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
            
            // CheckSelfRank has already set myRanking to index plus one when the player is listed,
            // so it is zero only when the player is absent and the server sent zero. In that case
            // the card stays active but invisible and ignores taps.
            if (AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.myRanking != 0)
            {
                selfGameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
                selfGameObject.GetComponent<CanvasGroup>().interactable = true;
                selfGameObject.GetComponent<CanvasGroup>().alpha = 1;

            }
            else
            {
                selfGameObject.GetComponent<CanvasGroup>().alpha = 0;
                selfGameObject.GetComponent<CanvasGroup>().interactable = false;
                selfGameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            if (Loading)
            {
                Loading.SetActive(false);
            }
            // These run once the data is final: the list count, last week's top entries and the
            // countdown all read the cleaned ScoreRankData. A new SubTime coroutine starts each
            // time this branch runs.
            CreatPanel();
            SetNO123Info(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.lastWeekgloInfoList);
            StartCoroutine(SubTime());
            AppFacade.Instance.GetDataManager().RankData.NeedGetRewards();
            // Reads 0 when the player has no entry and the server sent 0.
            myRankText.text = "My Rank: " + AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.myRanking.ToString();
        }
        else
        {
            GetListCallBackError();
        }

    }

    void InsertSelf()
    {
        GloInfoCardModel info = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Find(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
        if (info == null)
        {
            AppFacade.Instance.GetDataManager().RankData.InsertSelf(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList);
        }
    }

    /// <summary>
    /// 设置排行榜的状态如果是第一次进入显示个默认的空状态
    /// </summary>
    void SetSelfState()
    {
        // Deactivating the GameObject goes further than the CanvasGroup hiding in GetListCallBack;
        // nothing in this class activates it again.
        GloInfoCardModel info = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Find(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
        if (info == null)
        {
            selfGameObject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 删除已失效数据
    /// </summary>
    void DeleteUnUseful()
    {
        // FindAll returns a new list, so the data object's fields are replaced rather than edited.
        // Last week's list is cleaned too because SetNO123Info and ClickMoreInfo read it.
        AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.FindAll(x => x != null);
        AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.lastWeekgloInfoList = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.lastWeekgloInfoList.FindAll(x => x != null);

    }
    /// <summary>
    /// 删掉用户自己的数据
    /// </summary>
    void DeleteSelfData()
    {
        AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Remove(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Find(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID));
    }

    /// <summary>
    /// 查找自己的排行情况
    /// </summary>
    void CheckSelfRank()
    {
        GloInfoCardModel info = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Find(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);

        if (info != null)
        {
            // Rank is the index plus one, taken in the order the server sent the list, and it
            // overwrites the server's value: a player at index 4 gets myRanking 5.
            int index = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.FindIndex(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
            AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.myRanking = index + 1;
        }
    }


    void GetListCallBackError()
    {
        // Shown both when the request fails and when a reply is 23 characters or shorter.
        Toast.instance.ShowMessage("No network connection detected,\n try again later.", 3, ToastPositionEnum.low, 38);

    }

    /// <summary>
    /// 初始化Panel
    /// </summary>
    void CreatPanel()
    {
        // The callbacks are set before Init, and Init is given the count of the cleaned list, so
        // each index handed back to them is within gloInfoList.
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.onItemChange = onItemChange;
        warpContent.Init(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Count);
        CreatSelf();
    }

    void CreatSelf()
    {
        GloInfoCardModel info = AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList.Find(x => x.deviceId == AppFacade.Instance.GetDataManager().RankData.IdfaID);
        // info is null when the player has no entry; the rank shown is selfRanking plus one.
        selfGameObject.Init(info, selfGameObject, selfRanking + 1);
    }

    private IEnumerator SubTime()
    {
        // The remaining time is computed once and then reduced by one second per tick, so it
        // follows the coroutine's timing rather than re-reading the clock. On a Wednesday at
        // 15:00, for example, the target is the coming Monday at 00:00, so the first value shown
        // is 4 days 9 hours less one second.
        DateTime time = GetDayofWeek();
        TimeSpan distanceTimeSpan = time - DateTime.Now;
        TimeSpan secondSpan = new TimeSpan(0, 0, 0, 1);
        string timestring = string.Empty;
        while (true)
        {
            yield return new WaitForSeconds(1);
            distanceTimeSpan = distanceTimeSpan.Subtract(secondSpan);
            timestring = CUtils.GetFormatTime(distanceTimeSpan);
            LastTime.text = timestring;
        }
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        RankGloInfoCard card = go.GetComponent<RankGloInfoCard>();
        // Index 1000 is given selfRanking as its rank; every other index shows its position plus
        // one, so index 0 shows rank 1.
        if (dataIndex == 1000)
        {
            if (card)
            {
                card.Init(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList[dataIndex], selfGameObject, selfRanking);
            }
        }
        else
        {
            if (card)
            {
                card.Init(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.gloInfoList[dataIndex], selfGameObject, dataIndex + 1);
            }
        }

        // 此处根据数据索引初始化itemView上面的显示内容
    }

    private void onItemChange(GameObject go, int dataIndex)
    {
        RankGloInfoCard card = go.GetComponent<RankGloInfoCard>();

        if (card)
        {
            // ReInit takes no index, so the card refreshes from the state it already holds.
            card.ReInit();
        }
        // 此处根据数据索引改变itemView上面的显示内容
    }

    /// <summary>
    /// 初始化,top1,top2,top3的数据
    /// </summary>
    void SetNO123Info(List<GloInfoCardModel> PreviewlistItem)
    {
        // Fills only as many slots as there are entries, so with two entries the third slot keeps
        // whatever it had. Slot i shows rank i + 1.
        for (int i = 0; i < previewItems.Length; i++)
        {
            if (PreviewlistItem.Count > i)
                previewItems[i].GetComponent<PreviewItem>().Init(PreviewlistItem[i], i + 1);

        }
    }

    /// <summary>
    /// 查看上周详情
    /// </summary>
    public void ClickMoreInfo()
    {

        // The clone is of the referenced panel's parent, so the PreViewPanel component must sit on
        // that parent's first child. It is filled before being attached under this panel with its
        // local layout kept.
        GameObject preViewPanel = GameObject.Instantiate(PreViewPanel.transform.parent.gameObject);
        preViewPanel.transform.GetChild(0).GetComponent<PreViewPanel>().InitSelf(AppFacade.Instance.GetDataManager().RankData.ScoreRankData.data.lastWeekgloInfoList);
        preViewPanel.transform.SetParent(transform, false);
        preViewPanel.SetActive(true);
        Sound.instance.PlayButton(Sound.Button.Default);


    }

    /// <summary>
    /// 查看排行榜奖励
    /// </summary>
    public void ClickPreViewRewards()
    {
        // The scroll view stays hidden while the show animation plays and is enabled 0.4 later
        // through Timer.Schedule; the reward icons are rebuilt on every open.
        PreViewRewardScrowView.gameObject.SetActive(false);
        PreViewRewardPanel.SetActive(true);
        DialogAnimators.SetTrigger("show");
        SetPreviewRewards();
        Sound.instance.Play(Sound.Others.PanelShow, 1f);
        Timer.Schedule(this, 0.4f, () =>
        {
            PreViewRewardScrowView.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// 关闭预览奖励面板
    /// </summary>
    public void ClosePreviewReward()
    {
        DialogAnimators.SetTrigger("hide");
        Sound.instance.Play(Sound.Others.PanelClose, 1f);
        // The panel is deactivated 0.3 later so the hide animation runs first.
        Timer.Schedule(this, 0.3f, () =>
        {
            PreViewRewardPanel.SetActive(false);
        });
    }

    void SetPreviewRewards()
    {
        // Entries are separated by '|' and each holds two integers joined by ':'. For example,
        // "1:50|1:30" puts GetRewardObj(1, 50) in slot 0 and GetRewardObj(1, 30) in slot 1, and
        // any slot past the last entry is only emptied. int.Parse throws on a non-numeric part.
        string[] rankRewardCoins = AppFacade.Instance.GetDataManager().SourceData.RankRewardCoins.Split('|');

        for (int j = 0; j < rewardGifts.Length; j++)
        {
            DeleteChild(rewardGifts[j]);
            if (rankRewardCoins.Length > j)
            {
                var item = rankRewardCoins[j].Split(':');
                GameObject rubyStatic = RewardUtils.Instance.GetRewardObj(int.Parse(item[0]), int.Parse(item[1]));

                rubyStatic.transform.SetParent(rewardGifts[j], false);
            }
        }
    }

    void DeleteChild(Transform child)
    {
        // Only the first child is removed, and Destroy takes effect at the end of the frame, so
        // the old icon sits beside the new one until then.
        if (child.childCount > 0)
            Destroy(child.GetChild(0).gameObject);
    }



    /// <summary>
    /// 倒计时处理逻辑
    /// </summary>
    DateTime GetDayofWeek()
    {
        // Returns midnight of the next Monday: Sunday adds 1 day, Saturday 2, and so on to
        // Tuesday, which adds 6. On a Monday it returns the following Monday, 7 days ahead, never
        // today.
        DateTime timer = DateTime.Now;
        if (timer.DayOfWeek == DayOfWeek.Monday)
        {
            return DateTime.Today.AddDays(7);

        }
        if (timer.DayOfWeek == DayOfWeek.Tuesday)
        {
            return DateTime.Today.AddDays(6);

        }
        if (timer.DayOfWeek == DayOfWeek.Wednesday)
        {
            return DateTime.Today.AddDays(5);

        }
        if (timer.DayOfWeek == DayOfWeek.Thursday)
        {
            return DateTime.Today.AddDays(4);

        }
        if (timer.DayOfWeek == DayOfWeek.Friday)
        {
            return DateTime.Today.AddDays(3);

        }
        if (timer.DayOfWeek == DayOfWeek.Saturday)
        {
            return DateTime.Today.AddDays(2);

        }
        if (timer.DayOfWeek == DayOfWeek.Sunday)
        {
            return DateTime.Today.AddDays(1);

        }
        else
        {
            return DateTime.Today.AddDays(7);

        }

    }
}
