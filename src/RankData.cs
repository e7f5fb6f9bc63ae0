/*
 * Keeps the player's weekly leaderboard identity and score bookkeeping, each piece persisted in
 * CPlayerPrefs, and hands out last week's rank rewards. The constructor loads the stored values
 * and Init fills in any blanks, deriving the display name from the device ID. UpLoadInfos posts
 * the difference between the current total score and PreviousScore, and moves PreviousScore
 * forward only when the post succeeds. NeedGetRewards reads ScoreRankData, which must already be
 * set, looks for this device in last week's list, and at most once per calendar week passes the
 * 1-based place to GiveGifts, which adds a coin gift to FireBaseData's gift list.
 * GetcurrentWeekList and InsertSelf append the player's own card, with the current total score or
 * with zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Facebook.Unity;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class RankData 
{
        /// <summary>
        /// 上次领取奖励的时间
        /// </summary>
        private string getedRewardTime = string.Empty;
        
        /// <summary>
        /// 领取奖励的年月日 用来刷金币和刷新时间
        /// </summary>
        private string m_refreshTime = string.Empty;

        /// <summary>
        /// Acts as the player's deviceId in uploads and cards, and is the key used to find the
        /// player in last week's list.
        /// </summary>
        private string idfaID = string.Empty;
        /// <summary>
        /// Persisted flag exposed through InitedScore; nothing in this class reads it.
        /// </summary>
        private bool initedScore;
        private string defaultImage;
        /// <summary>
        /// Only written through RewardTime; the constructor does not load it back, so it starts
        /// null each run.
        /// </summary>
        private string rewardTime;
        /// <summary>
        /// Total score at the last successful upload, kept as text, "0" when nothing is stored.
        /// </summary>
        private string previousScore;
        /// <summary>
        /// Fallback display name sent alongside the Facebook name; Init builds it from the device
        /// ID when empty.
        /// </summary>
        private string tempName;
        
        /// <summary>
        /// 处理好数据后的排行版数据
        /// </summary>
        public ScoreRankData ScoreRankData;      
        
        /// <summary>
        /// 上周的排行榜数据，只有上周的前十个数据
        /// </summary>
        public List<GloInfoCardModel> lastWeekList;

        /// <summary>
        /// Only loads stored values. Init is expected to follow so that an empty ID, image or name
        /// gets filled.
        /// </summary>
        public RankData()
        {
                idfaID = CPlayerPrefs.GetString("PlayerIDFAID", string.Empty);
                defaultImage = CPlayerPrefs.GetString("PlayerDefaultImage", string.Empty);
                previousScore = CPlayerPrefs.GetString("PlayerPreviousScore", "0");
                tempName = CPlayerPrefs.GetString("PlayerTempName", string.Empty);
                getedRewardTime = CPlayerPrefs.GetString("PlayerGetedRewardTimes");
                // When the key is absent, the default is the key text itself, so RefreshTime is
                // never empty on first run.
                m_refreshTime = CPlayerPrefs.GetString("PlayerRefreshRewardTimes", "PlayerRefreshRewardTimes");
                initedScore = CPlayerPrefs.GetBool("PlayerInitRankScore", false);
        }

        public string GetedRewardTime
        {
                get { return getedRewardTime; }
                set
                {
                        getedRewardTime = value;
                        CPlayerPrefs.SetString("PlayerGetedRewardTimes", value);
                }
        }

        /// <summary>
        /// Persists on every assignment, whether or not the value differs.
        /// </summary>
        public string RefreshTime
        {
                get { return m_refreshTime; }
                set
                {
                        if (m_refreshTime != value)
                        {
                                m_refreshTime = value;
                        }

                        CPlayerPrefs.SetString("PlayerRefreshRewardTimes", value);
                }
        }

        public string IdfaID
        {
                get { return idfaID; }
                set
                {
                        idfaID = value;
                        CPlayerPrefs.SetString("PlayerIDFAID", value);
                }
        }

        public bool InitedScore
        {
                get { return initedScore; }
                set
                {
                        initedScore = value;
                        CPlayerPrefs.SetBool("PlayerInitRankScore", value);
                }
        }

        public string DefaultImage
        {
                get { return defaultImage; }
                set
                {
                        defaultImage = value;
                        CPlayerPrefs.SetString("PlayerDefaultImage", value);
                }
        }

        /// <summary>
        /// The ID is resolved first because the temporary name below is built from it.
        /// </summary>
        public void Init()
        {
                //说明没获取到ID
                if (string.IsNullOrEmpty(this.idfaID))
                {
                        // Goes through the property, so the fetched ID is saved and reused on
                        // later runs.
                        this.IdfaID = IronSourceAgent.GetIDFA();
                }

                //说明没获取到默认图片
                if (string.IsNullOrEmpty(this.defaultImage))
                {
                        // Assigned to the field only, not through DefaultImage, so it is not saved
                        // and this runs again on each start until something sets DefaultImage.
                        this.defaultImage = "default";
                }
                
                //说明没获取到默认名字
                if (string.IsNullOrEmpty(this.tempName))
                {
                        // An ID longer than 10 characters is cut to its first 8. For example, a
                        // 36-character ID becomes "ID" plus 8 characters, while a 10-character ID
                        // is kept whole as "ID" plus 10.
                        if (this.idfaID.Length>10)
                        {
                                this.TempName = "ID" + this.idfaID.Substring(0, 8);
                        }
                        else
                        {
                                this.TempName = "ID" + this.idfaID;
                        }
                        
                }
        }
        
        /// <summary>
        /// 判断能否领取上周的奖励(每跨一次周就能领取一次奖励)
        /// </summary>
        public void NeedGetRewards()
        {
                //先把奖励列表赋值过来一份
                List<GloInfoCardModel> tempGloInfoList=this.ScoreRankData.data.lastWeekgloInfoList;
                
                        //搜索列表里是否有匹配自己的id
                GloInfoCardModel target= tempGloInfoList.Find(x => x.deviceId == this.IdfaID);
                // When the player is absent from last week's list, no week key is written, so a
                // later call in the same week can still grant the reward once the player appears.
                if (target!=null) //说明找到自己了
                {
                        
                        //获取当前日历的数据
                        System.Globalization.GregorianCalendar tempGregorianCalendar = new System.Globalization.GregorianCalendar();
                        
//                        最后一个参数表示一周中的第几天算做为第一天
                        int tempCurrentWeek = tempGregorianCalendar.GetWeekOfYear(System.DateTime.Now,
                                System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
                        // The week number uses the FirstDay rule with Monday as the start, so week
                        // 1 begins on the first day of the year and each Monday after that starts
                        // a new week.
                        BetaLog.Log.Info("需要给上周的奖励");
                        //判断是否领取过 如果这周尚未领取过
                        if (!GetedRewardTime.Contains(string.Format("{0}_{1}", System.DateTime.Today.Year, tempCurrentWeek)))
                        {
                                // The year_week key is appended with a trailing "|" before the
                                // gift is given. For example, week 12 adds the current year, "_12"
                                // and "|" to the stored string.
                                GetedRewardTime = GetedRewardTime + string.Format("{0}_{1}", System.DateTime.Today.Year, tempCurrentWeek) + "|";
                                // The place is passed 1-based: the first list entry is place 1.
                                GiveGifts(tempGloInfoList.FindIndex(x => x.deviceId == this.IdfaID)+1);
                        }
                }
        }

        /// <summary>
        /// 发放排行榜奖励
        /// </summary>
        /// <param name="index">在排行榜中的名次</param>
        public void GiveGifts(int index)
        {
                // Maps the place to one reward entry. For example, place 57 falls in the 11–100
                // band and takes rewardTag[4].
                string Num = string.Empty;
                // RankRewardCoins must hold at least 8 '|'-separated "type:amount" entries (the
                // form the reward preview reads too): ranks 1, 2, 3, 4–10, 11–100, 101–500,
                // 501–1000, and everything else. Fewer than 8 throws IndexOutOfRange.
                string[] rewardTag = AppFacade.Instance.GetDataManager().SourceData.RankRewardCoins.Split('|');
                if (index == 1)
                {
                        Num = rewardTag[0];
                }
                else if (index == 2)
                {
                        Num = rewardTag[1];
                }
                else if (index == 3)
                {
                        Num = rewardTag[2];
                }
                else if (index >= 4 && index <= 10)
                {
                        Num = rewardTag[3];
                }
                else if (index >= 11 && index <= 100)
                {
                        Num = rewardTag[4];
                }
                else if (index >= 101 && index <= 500)
                {
                        Num = rewardTag[5];
                }
                else if (index >= 501 && index <= 1000)
                {
                        Num = rewardTag[6];
                }
                else
                {
                        // Also covers a place of 0 or below, as well as anything above 1000.
                        Num = rewardTag[7];
                }

                // An entry with no ':' gives IndexOf -1, so Substring starts at 0 and the whole
                // entry is used as the amount.
                Gift gift = new Gift();
                // The coins are the entry's amount, after its type.
                gift.RankRewardGifts = Num.Substring(Num.IndexOf(':') + 1);
                // Tags the gift as a leaderboard coin reward for whatever later consumes the gift
                // list.
                gift.type = "RewardCoinsInRank";

                // The gift is only queued and saved here; no coins are added directly.
                AppFacade.Instance.GetDataManager().FireBaseData.giftList.Add(gift);
                AppFacade.Instance.GetDataManager().FireBaseData.SaveGiftList();
        } 
        
        /// <summary>
        /// Writes under "PlayerPresRewardDataTime", a key the constructor does not read.
        /// </summary>
        public string RewardTime
        {
                get { return rewardTime; }
                set
                {
                        rewardTime = value;
                        CPlayerPrefs.SetString("PlayerPresRewardDataTime", value);
                }
        }

        /// <summary>
        /// Written as text; UpLoadInfos parses it back to an int.
        /// </summary>
        public string PreviousScore
        {
                get { return previousScore; }
                set
                {
                        previousScore = value;
                        CPlayerPrefs.SetString("PlayerPreviousScore", previousScore);
                }
        }

        public string TempName
        {
                get { return tempName; }
                set
                {
                        tempName = value;
                        CPlayerPrefs.SetString("PlayerTempName", tempName);
                }
        }
        

        /// <summary>
        /// 上传数据
        /// </summary>
        public void UpLoadInfos(bool forceUpload)
        {
                // The check compares text: the current total is turned into a string and compared
                // with PreviousScore, so an unchanged score skips the network call unless
                // forceUpload is set.
                if (!forceUpload && PreviousScore == PlayerScore.All_PlayerScore + string.Empty)
                {
                        return;
                }

                // If PreviousScore is not a number, previousScoreInt stays 0 and PreviousScore is
                // reset to the current total. The upload then carries the full total as the
                // difference.
                int previousScoreInt = 0;
                if (!int.TryParse(PreviousScore, out previousScoreInt))
                {
                        PreviousScore = PlayerScore.All_PlayerScore.ToString();
                }
                // For example, with PreviousScore "120" and a total of 150, lastScore is "120" and
                // score is CUtils.GetCurrentWeekScore(30) as text.
                JObject rankReq = new JObject(
                        new JProperty("deviceId", IdfaID), 
                        new JProperty("fbId", AppFacade.Instance.GetDataManager().FireBaseData.FBUserID),
                        new JProperty("headUrl", AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl),
                        new JProperty("fbName", AppFacade.Instance.GetDataManager().FireBaseData.FBUsername),
                        new JProperty("tempName", TempName), 
                        new JProperty("lastScore", PreviousScore),
                        new JProperty("score", CUtils.GetCurrentWeekScore(PlayerScore.All_PlayerScore-previousScoreInt).ToString())
                );

                BetaLog.Log.Info("上传的分数是:"+(PlayerScore.All_PlayerScore-previousScoreInt));

                // The JSON object is sent as text inside a single form field named "row".
                WWWForm form = new WWWForm();
                form.AddField("row", rankReq.ToString());

                // The success callback moves PreviousScore to the total read at callback time. On
                // failure it is left as it was, so the next upload sends the accumulated
                // difference again.
                AppFacade.Instance.GetDownloadManager().PostForm(@"https://rank-service.example/uploadScore", form,
                        delegate(string text, Dictionary<string, string> responseHeaders)
                        {
                                //只有上传成功才能更新数据
                                PreviousScore = PlayerScore.All_PlayerScore.ToString();
                                BetaLog.Log.Info("上传分数成功:" + text);
                        },
                        delegate(string error)
                        {
                                BetaLog.Log.Error("上传分数失败:" + error);
                        });
        }

        /// <summary>
        /// 将自己的信息封装成一个类 用来排名排序
        /// </summary>
        /// <param name="tempInfoList"></param>
        public void GetcurrentWeekList(List<GloInfoCardModel> tempInfoList)
        {
                // Builds a card carrying the current total score, as text, with the same identity
                // fields that UpLoadInfos sends, and appends it to the caller's list.
                GloInfoCardModel rankData = new GloInfoCardModel();
                rankData.fbName = AppFacade.Instance.GetDataManager().FireBaseData.FBUsername;
                rankData.headUrl = AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl;
                rankData.score =PlayerScore.All_PlayerScore+string.Empty;
                rankData.deviceId = IdfaID;
                rankData.fbId = AppFacade.Instance.GetDataManager().FireBaseData.FBUserID;
                rankData.tempName = TempName;
                tempInfoList.Add(rankData);
        }

        //        这里应该插入自己的信息
        public void InsertSelf(List<GloInfoCardModel> tempInfoList)
        {
                // Same card as GetcurrentWeekList but with score "0", for placing the player in a
                // list before any score counts.
                GloInfoCardModel rankData = new GloInfoCardModel();
                rankData.fbName = AppFacade.Instance.GetDataManager().FireBaseData.FBUsername;
                rankData.headUrl = AppFacade.Instance.GetDataManager().FireBaseData.FaceBookImageUrl;
                rankData.score = "0";
                rankData.deviceId = IdfaID;
                rankData.fbId = AppFacade.Instance.GetDataManager().FireBaseData.FBUserID;
                rankData.tempName = TempName;
                tempInfoList.Add(rankData);
        }
}
