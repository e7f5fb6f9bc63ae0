/*
 * Keeps a player's progress in step with a remote copy keyed by their Facebook user ID, and keeps
 * a separate remote record of purchases. DataSyncManager reacts to login, app start, level
 * completion and purchase-change events. It downloads the stored SyncData, then uploads a local
 * snapshot, applies the remote one, or asks the player to choose. A wait dialog with a five-second
 * timeout guards the login and start-up paths. BusinessDataSyncManager merges purchase counts
 * against the counts saved at the last sync, so only local purchases made since then are added to
 * the remote record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using BetaLog;
using DG.Tweening;
using Newtonsoft.Json;


/// <summary>
/// 结合本地数据和数据库数据，做同步和取回
/// </summary>
public class DataSyncManager : MonoBehaviour
{
    /// <summary>
    /// Created in Start. Its DoSync runs after a Facebook login, at app start and whenever the
    /// purchase record changes.
    /// </summary>
    private BusinessDataSyncManager businessDataSyncManager;
    /// <summary>
    /// Remote path of the form AndroidSyncData/&lt;FBUserID&gt;. It is set in OnFacebookLogin and
    /// OnAppStart before download is called, and download and _upload both read it, so they must
    /// run after it is set.
    /// </summary>
    private string DataPath;
    /// <summary>
    /// Seconds each timeout coroutine waits before it closes a wait dialog that is still open.
    /// </summary>
    private readonly float MaxTime = 5f;
    /// <summary>
    /// Set true by WaitTimeOut once the start-up wait expires. After that the start-up success
    /// callback returns without doing anything.
    /// </summary>
    private bool isAppStartWaitTimeOut;
    /// <summary>
    /// The same role for the login path. Each login callback checks it first, so a reply that
    /// arrives after FbWaitTimeOut has already failed the dialog queue is dropped.
    /// </summary>
    private bool isFbLoginWaitTimeOut;
    /// <summary>
    /// The wait dialog currently shown. Null means no wait is running, and that is what IsWaitEnd
    /// reports.
    /// </summary>
    private WaitDialog wait;

    void Start()
    {
        // Created before the listeners are added, because both handlers may call DoSync on it.
        businessDataSyncManager = new BusinessDataSyncManager();
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogined);
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.PurchaseRecordChanged, OnPurchaseRecordChanged);
    }
    void Update()
    {

    }
    void OnDestroy()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookLoginedSuccessful, OnFBLogined);
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.PurchaseRecordChanged, OnPurchaseRecordChanged);
        // The user-info listener is removed here as well, because OnFBLogined may have added it
        // and only OnFacebookLogin removes it otherwise.
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookUserInfoLoaded, OnFacebookLogin);
    }

    /// <summary>
    /// Persisted flag. UploadLocal sets it from the upload result. While it is false, OnAppStart
    /// shows the choice dialog instead of syncing on its own, and OnCompleteLevel skips its upload.
    /// </summary>
    public bool UserChooseOver
    {
        get { return CPlayerPrefs.GetBool("UserChooseOver", false); }
        set { CPlayerPrefs.SetBool("UserChooseOver", value); }
    }

    #region Facebook 登录时处理
    private void OnFBLogined()
    {
        Log.Info("##DataSync##OnFBLogined and wait get user info");
        // If the user ID is already known, nothing more happens here. Only an empty ID starts the
        // wait, the timeout and the listener that leads to OnFacebookLogin.
        if (AppFacade.Instance.GetDataManager().FireBaseData.FBUserID.Length == 0) //如果未获取到UserID，需要等待
        {
            ShowWait();
            StartCoroutine(FbWaitTimeOut());
            Log.Info("##DataSync##OnFBLogined add event listener");
            EventUtil.EventDispatcher.AddEventListener(GlobalEvents.FaceBookUserInfoLoaded, OnFacebookLogin);
        }
    }
    /// <summary>  玩家登录成功 </summary>
    private void OnFacebookLogin()
    {
        Log.Info("##DataSync##OnFacebookLogin and user info ready");
        // Removes itself first, so the handler runs once for each time it was added.
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.FaceBookUserInfoLoaded, OnFacebookLogin);
        DataPath = string.Format("{0}/{1}", "AndroidSyncData", AppFacade.Instance.GetDataManager().FireBaseData.FBUserID);
        download(
                sd =>
                {
                    if (isFbLoginWaitTimeOut)
                    {
                        return;
                    }
                    EndWait();//必须放在前面
                    // Null means parsing failed or download got an error code it does not route
                    // elsewhere. In that case the login dialog queue is failed.
                    if (sd == null)
                    {
                        Log.Error("##DataSync##Facebook login get web sync data failed");
                        AppFacade.Instance.GetAsyncTaskManager().OnAsyncTaskFail("FbLoginDialogShowQueue");
                        return;
                    }
                    // The choice dialog is queued under the queue name instead of being shown at
                    // once, so it takes its turn in that queue.
                    AppFacade.Instance.GetAsyncTaskManager().AddAsyncTask("FbLoginDialogShowQueue", new AsyncTask(0, (task) =>
                    {
                        ShowUserChooseDialog(sd);
                    }));
                },
                () =>//没有同步数据
                {
                    if (isFbLoginWaitTimeOut)
                    {
                        return;
                    }
                    EndWait();
                    Log.Info("##DataSync##Facebook login no sync data");
                    // No remote copy exists, so the local snapshot is uploaded without asking the
                    // player, and the queue is marked done. UserChooseOver becomes true only if
                    // that upload succeeds.
                    UploadLocal();
                    AppFacade.Instance.GetAsyncTaskManager().OnAsyncTaskDone("FbLoginDialogShowQueue");
                },
                () => //出现错误
                {
                    if (isFbLoginWaitTimeOut)
                    {
                        return;
                    }
                    EndWait();
                    Log.Error("##DataSync##Facebook login get web sync data error");
                    AppFacade.Instance.GetAsyncTaskManager().OnAsyncTaskFail("FbLoginDialogShowQueue");
                }
            );
        //登录成功也要同步商城数据
        businessDataSyncManager.DoSync();
    }
    /// <summary>
    /// Resets the flag, waits MaxTime, and if the wait dialog is still open, marks the timeout,
    /// closes the dialog and fails the login queue. If ShowWait got no dialog, wait is null, so
    /// IsWaitEnd is already true and this never fires.
    /// </summary>
    private IEnumerator FbWaitTimeOut()
    {
        isFbLoginWaitTimeOut = false;
        yield return new WaitForSeconds(MaxTime);
        if (!IsWaitEnd())
        {
            isFbLoginWaitTimeOut = true;
            EndWait();
            Log.Error("##DataSync##after fb login get web sync data time out");
            AppFacade.Instance.GetAsyncTaskManager().OnAsyncTaskFail("FbLoginDialogShowQueue");
        }
    }
    #endregion

    #region 游戏启动时处理
    /// <summary> 游戏启动时进行数据同步 </summary>
    public void OnAppStart()
    {
        // Without a Facebook user ID there is nothing to sync, so neither the wait dialog nor the
        // business sync starts.
        if (AppFacade.Instance.GetDataManager().FireBaseData.FBUserID.Length <= 0)
        {
            return;
        }
        ShowWait();
        StartCoroutine(WaitTimeOut());

        DataPath = string.Format("{0}/{1}", "AndroidSyncData", AppFacade.Instance.GetDataManager().FireBaseData.FBUserID);
        download(
                sd =>
                {
                    if (isAppStartWaitTimeOut)
                    {
                        return;
                    }
                    // Null here means parsing failed or an unrouted error code came back. The
                    // player only sees a toast and local data is left as it is.
                    if (sd == null)
                    {
                        EndWait();
                        Toast.instance.ShowMessage("Failed to load Facebook profile."); //显示失败提示信息
                    }
                    else
                    {
                        Log.Info("##DataSync##game start get sync data success");
                        // Once the player has made a choice, later conflicts are settled by level
                        // progress alone, through isLocalUpper.
                        if (UserChooseOver)
                        {
                            //如果本地领先，则上传
                            if (isLocalUpper(sd))
                            {
                                Log.Info("##DataSync##game start upload local data");
                                // Local progress is ahead, so the local snapshot is uploaded. The
                                // result is only logged.
                                upload(result =>
                                   {
                                       Log.Info("##DataSync##game start normal upload sync data " + result);
                                   });
                            }
                            //否则直接应用服务器数据
                            else
                            {
                                Log.Info("##DataSync##game start cover local data");
                                // Equal progress also lands here, so the remote copy overwrites
                                // local data when AbsUnlockedLevel ties.
                                ApplyOnlineSyncData(sd);
                            }
                            EndWait();
                        }
                        else
                        {
                            EndWait();
                            ShowUserChooseDialog(sd);
                        }
                    }
                },
                () =>//没有同步数据
                {
                    //上传本地数据
                    Log.Info("##DataSync##game start no sync data");
                    // No remote copy exists, so the local snapshot is uploaded whatever
                    // UserChooseOver says.
                    upload(result =>
                    {
                        Log.Info("##DataSync##game start first upload sync data " + result);
                    });
                    EndWait();
                },
                () => //出现错误
                {
                    Log.Error("##DataSync##game start get web sync data error");
                    EndWait();
                }
            );
        //启动时要同步商城数据
        businessDataSyncManager.DoSync();
    }
    /// <summary>
    /// Works like FbWaitTimeOut, but it only closes the wait, because this path has no dialog
    /// queue.
    /// </summary>
    private IEnumerator WaitTimeOut()
    {
        isAppStartWaitTimeOut = false;
        yield return new WaitForSeconds(MaxTime);
        if (!IsWaitEnd())
        {
            isAppStartWaitTimeOut = true;
            EndWait();
            Log.Error("##DataSync##get web sync data time out");
        }
    }
    #endregion

    #region 游戏过关时进行数据更新
    /// <summary>  关卡胜利时，更新玩家在云端的关卡信息，请求中无返回 </summary>
    public void OnCompleteLevel()
    {
        Log.Info("##DataSync##OnCompleteLevel");
        // Both a Facebook user and a settled choice are required. Until the player has chosen a
        // copy, a level win uploads nothing.
        if (AppFacade.Instance.GetDataManager().FireBaseData.FBUserID.Length <= 0 || !UserChooseOver)
        {
            return;
        }
        StartCoroutine(UpdateData());
    }
    /// <summary>
    /// Posts the local snapshot as form field "msg" to a cloud function over WWW, not through
    /// FireBaseGragh. No server time is fetched, so SyncDateTime stays the device time. The outcome
    /// is only logged and nothing retries.
    /// </summary>
    private IEnumerator UpdateData()
    {
        SyncData data = GetLocalSyncData();
        var json = JsonConvert.SerializeObject(data);
        WWWForm form = new WWWForm();
        form.AddField("msg", json);
        WWW getData = new WWW("https://us-central1-YOUR_FIREBASE_PROJECT_ID.cloudfunctions.net/uploadAndroidSyncData", form);
        Log.Info("##DataSync##过关同步数据 " + json);
        yield return getData;
        if (getData.error != null)
        {
            Log.Info("##DataSync##过关同步数据失败" + getData.error);
            yield break;
        }
        else
        {
            Log.Info("##DataSync##过关同步数据成功" + getData.text);
        }
    }
    #endregion

    #region 业务数据同步
    private void OnPurchaseRecordChanged()
    {
        Log.Info("##DataSync##OnPurchaseRecordChanged");
        // Purchase changes sync only for a logged-in Facebook user. Otherwise the change waits for
        // the next login or start-up sync.
        if (AppFacade.Instance.GetDataManager().FireBaseData.FBUserID.Length <= 0)
        {
            return;
        }
        businessDataSyncManager.DoSync();
    }
    #endregion

    /// <summary> 用户选择本地数据覆盖在线数据 </summary>
    public void UploadLocal()
    {
        Log.Info("##DataSync##local cover online sync data task start");
        upload(result =>
        {
            Log.Error("##DataSync##cover web sync data resut: " + result);
            // A failed upload leaves UserChooseOver false, so the choice dialog appears again at
            // the next start-up.
            UserChooseOver = result;
        });
    }

    private void upload(Action<bool> result)
    {
        // Asks the server for its time, with a 3-second timeout, so the stored SyncDateTime comes
        // from the server when possible. Every failure path still uploads, only with the device
        // timestamp: a code other than "200", a parse exception, or a request error.
        AppFacade.Instance.GetDownloadManager().GetStringWithTimeOut("http://game.example/api/wordMania/checkCurTime", (text, responseHeaders) =>
                {
                    try
                    {
                        var data = JsonConvert.DeserializeObject<Dictionary<string, object>>(text);
                        // The code is compared as text, so it matches whether the JSON holds 200
                        // as a number or as a string.
                        if (data["code"].ToString().Equals("200"))
                        {
                            // The "data" field is parsed a second time as a string dictionary. A
                            // missing "time" key throws and ends in the catch below.
                            var reData = JsonConvert.DeserializeObject<Dictionary<string, string>>(data["data"].ToString());
                            _upload(reData["time"], result);
                        }
                        else
                        {
                            _upload(null, result);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error("##DataSync##request web time excetion: " + e);
                        _upload(null, result);
                    }
                },
                msg =>
                {
                    Log.Error("##DataSync##request web time error: " + msg);
                    _upload(null, result);
                }, 3f);
    }
    private void _upload(string time, Action<bool> result)
    {
        var uploadData = GetLocalSyncData();
        if (time != null)
            uploadData.SyncDateTime = time;
        var json = JsonConvert.SerializeObject(uploadData);
        Log.Error("##DataSync##upload sync data json: " + json);
        FireBaseGragh.UploadJsonToFirebaseData(DataPath, json, result);
    }

    /// <summary>
    /// Routes FireBaseGragh outcomes to three callbacks. Parsed JSON goes to result. Error code 9
    /// goes to NoData when one is given, and codes 4 and below go to NoConnect when one is given.
    /// Any other code calls result(null). For example, code 9 with a null NoData fails the first
    /// test, then the second (9 &gt; 4), and ends in result(null).
    /// </summary>
    private void download(Action<SyncData> result, Action NoData, Action NoConnect)
    {
        FireBaseGragh.GetJsonFormFirebaseData(DataPath, resultJson =>
        {
            Log.Info("##DataSync## downlod data json : " + resultJson);
            SyncData downSyncData = null;
            try
            {
                downSyncData = JsonConvert.DeserializeObject<SyncData>(resultJson);
            }
            catch (Exception e)
            {
                Log.Error("##DataSync## downlod exception : " + e.Message);
            }
            // Called even when deserialization threw, and then with null, so every result handler
            // must accept null.
            result(downSyncData);
        }, (code, error) =>
        {
            Log.Error("##DataSync## downlod error : " + error);

            if (NoData != null && code == 9)
            {
                //没有数据
                NoData();
            }
            else if (code <= 4)
            {
                //连接不通
                if (NoConnect != null)
                {
                    NoConnect();
                }
            }
            else
            {
                result(null);
            }
        });
    }

    /// <summary>  本地进度是否领先于在线数据 </summary>
    private bool isLocalUpper(SyncData onlineData)
    {
        // Only AbsUnlockedLevel is compared. Score, daily sign-in data and the other fields play
        // no part.
        var localData = GetLocalSyncData();
        if (localData.AbsUnlockedLevel > onlineData.AbsUnlockedLevel)//（游玩进度 关卡ID）
        {
            return true;
        }
        return false;
    }
    //同步数据，创建本地的同步对象
    private SyncData GetLocalSyncData()
    {
        return SyncData.MakeByLocal();
    }
    /// <summary> 应用联网取到的数据 </summary>
    public void ApplyOnlineSyncData(SyncData onlineData)
    {
        onlineData.Apply();
    }

    /// <summary> 显示用户选择弹窗 </summary>
    private void ShowUserChooseDialog(SyncData onlineData)
    {
        // Passes the downloaded copy and a fresh local snapshot as extras named onlineData and
        // localData.
        DialogController.instance.ShowDialog(DialogType.ChooseSyncDataDialog
            , new DialogParams().putExtraObject("onlineData", onlineData).putExtraObject("localData", GetLocalSyncData()));
    }
    private void ShowWait()
    {
        // Reuses a dialog it already holds. If the controller returns none, no wait is shown and
        // IsWaitEnd stays true.
        if (wait == null)
        {
            wait = (WaitDialog)DialogController.instance.GetDialog(DialogType.WaitDialog);
        }
        if (wait != null)
        {
            wait.StartWait();
        }
    }
    private void EndWait()
    {
        // Clearing wait makes IsWaitEnd true, which tells the timeout coroutines the reply came in
        // time. A second call sees null and does nothing.
        if (wait != null)
        {
            wait.EndWait();
            wait = null;
        }
    }
    private bool IsWaitEnd()
    {
        return null == wait;
    }
}
#region 需要同步的数据结构
/// <summary>
/// Snapshot of level progress, score and daily features, serialized as JSON to the remote copy.
/// MakeByLocal builds one from local state and Apply writes one back.
/// </summary>
public class SyncData
{
    /// <summary>用户Id</summary>
    [JsonProperty("UserId")] public string UserId { get; set; }
    /// <summary>同步时间</summary>
    [JsonProperty("SyncDateTime")] public string SyncDateTime { get; set; }
    /// <summary>世界Id</summary>
    [JsonProperty("UnLockedWorld")] public int UnLockedWorld { get; set; }
    /// <summary>子世界ID</summary>
    [JsonProperty("UnlockedSubWorld")] public int UnlockedSubWorld { get; set; }
    /// <summary>关卡Id (当前解锁关卡ID)</summary>
    [JsonProperty("UnlockedLevel")] public int UnlockedLevel { get; set; }
    /// <summary>地图关卡  (当前世界解锁地图ID，不用于视图同步，只是用来用来确认关卡是否解锁)</summary>
    [JsonProperty("UnlockedMapLevel")] public int UnlockedMapLevel { get; set; }
    /// <summary>绝对关卡</summary>
    [JsonProperty("AbsUnlockedLevel")] public int AbsUnlockedLevel
    {
        // Derived from the other fields, not stored. With world and sub-world both 0 it is level +
        // 1, so level 5 gives 6. Otherwise, world 1, sub-world 2, level 3 gives ((1*5 + 2 - 1) *
        // 18) + 12 + 3 + 1 = 124.
        get
        {
            if (UnLockedWorld == 0 && UnlockedSubWorld == 0)
            {
                return UnlockedLevel + 1;
            }
            return ((UnLockedWorld * 5 + UnlockedSubWorld - 1) * 18) + 12 + UnlockedLevel + 1;
        }
        // The empty setter discards any value read from JSON, so a downloaded copy always
        // recomputes this from world, sub-world and level.
        set { }
    }
    /// <summary>总积分</summary>
    [JsonProperty("UserScore")] public int UserScore { get; set; }
    /// <summary>DailySign 轮次</summary>
    [JsonProperty("PlayerDailySignRound")] public int PlayerDailySignRound { get; set; }
    /// <summary>DailySign 轮次数据</summary>
    [JsonProperty("PlayerDailySignRoundData")] public string PlayerDailySignRoundData { get; set; }
    /// <summary>DailySign 领取时间点</summary>
    [JsonProperty("LastDailySignClaimDate")] public string LastDailySignClaimDate { get; set; }
    /// <summary>DailySign 连续领取数据</summary>
    [JsonProperty("DailySignClaimCount")] public int DailySignClaimCount { get; set; }
    /// <summary>连续天数挑战 当前星级</summary>
    [JsonProperty("DailyChallengeStarts")] public int DailyChallengeStarts { get; set; }
    /// <summary>tipmore 解锁</summary>
    [JsonProperty("MultiHintUnlock")] public bool MultiHintUnlock { get; set; }

    /// <summary>
    /// Reads every field at call time from the data manager, player prefs and static stores. A
    /// missing round config gives -1 and missing round data gives an empty string.
    /// </summary>
    public static SyncData MakeByLocal()
    {
        DataManager dm = AppFacade.Instance.GetDataManager();
        SyncData d = new SyncData();
        d.UserId = dm.FireBaseData.FBUserID;
        d.SyncDateTime = XUtils.ConvertTimeToTimeStamp(DateTime.Now);
        d.UnLockedWorld = dm.LevelData.UnlockedWorld;
        d.UnlockedSubWorld = dm.LevelData.UnlockedSubWorld;
        d.UnlockedLevel = dm.LevelData.UnlockedLevel;
        d.UnlockedMapLevel = dm.LevelData.UnlockedMapLevel;
        d.PlayerDailySignRound = CPlayerPrefs.GetInt("PlayerDailySignRoundConfig", -1);
        d.PlayerDailySignRoundData = CPlayerPrefs.GetString("PlayerDailySignRoundData", string.Empty);
        d.DailySignClaimCount = dm.PlayerData.DailySignClaimCount;
        // Invariant culture keeps the stored text independent of the device locale.
        d.LastDailySignClaimDate = dm.PlayerData.LastDailySignClaimDate.ToString(CultureInfo.InvariantCulture);
        d.MultiHintUnlock = dm.SkillData.MultiHintUnlock;
        //用户总分
        d.UserScore = PlayerScore.All_PlayerScore;

        d.DailyChallengeStarts = CUtils.DailyChallengeStarts;
        return d;
    }

    /// <summary>
    /// Overwrites local state with this snapshot. It then resets the current world, sub-world and
    /// level to the unlocked ones, so play resumes at the furthest unlocked level.
    /// </summary>
    public void Apply()
    {
        DataManager dataManager = AppFacade.Instance.GetDataManager();
        //云端信息
        dataManager.LevelData.UnlockedWorld = UnLockedWorld;
        dataManager.LevelData.UnlockedSubWorld = UnlockedSubWorld;
        dataManager.LevelData.UnlockedLevel = UnlockedLevel;
        dataManager.LevelData.UnlockedMapLevel = UnlockedMapLevel;

        CPlayerPrefs.SetInt("PlayerDailySignRoundConfig", PlayerDailySignRound);
        CPlayerPrefs.SetString("PlayerDailySignRoundData", PlayerDailySignRoundData);
        dataManager.PlayerData.DailySignClaimCount = DailySignClaimCount;
        dataManager.PlayerData.LastDailySignClaimDate = CUtils.ConvertTime(LastDailySignClaimDate, new DateTime(1970, 1, 1));

        dataManager.SkillData.MultiHintUnlock = MultiHintUnlock;
        //用户总分
        PlayerScore.LastAllScore = UserScore;
        PlayerScore.SyncScore(UserScore);
        //玩家的启动日历
        CUtils.DailyChallengeStarts = DailyChallengeStarts;

        //同步关卡状态
        AppFacade.Instance.GetDataManager().LevelData.CurrentLevel = AppFacade.Instance.GetDataManager().LevelData.UnlockedLevel;
        AppFacade.Instance.GetDataManager().LevelData.CurrentSubWorld = AppFacade.Instance.GetDataManager().LevelData.UnlockedSubWorld;
        AppFacade.Instance.GetDataManager().LevelData.CurrentWorld = AppFacade.Instance.GetDataManager().LevelData.UnlockedWorld;
        // The quest refresh runs only when that manager exists.
        if (AppFacade.Instance.GetEventQuestManager() != null) AppFacade.Instance.GetEventQuestManager().RefreshItem();
    }

}
#endregion

#region 游戏业务数据合并同步的

/// <summary>
/// Keeps purchase counts under a separate remote path ending in _Business. It merges instead of
/// overwriting: the remote counts grow by local purchases made since the last successful sync.
/// </summary>
public class BusinessDataSyncManager
{
    private string DataPath;
    /// <summary>
    /// Purchase counts as they stood after the last successful sync. They are the baseline for
    /// working out new local purchases.
    /// </summary>
    private Dictionary<string, int> m_lastSyncPurchaseItems;
    public Dictionary<string, int> LastSyncPurchaseItems
    {
        get
        {
            // Loaded from prefs on first read. If the loaded value is null, the next read tries
            // again, and the merge treats null as having no baseline.
            if (m_lastSyncPurchaseItems == null)
            {
                m_lastSyncPurchaseItems = CUtils.GetPlayerDataPlayerPrefs<Dictionary<string, int>>("LastSyncPurchaseItems");
            }
            return m_lastSyncPurchaseItems;
        }
        // Caches and persists the value in one step, so the cached baseline and the stored one
        // stay equal.
        set
        {
            m_lastSyncPurchaseItems = value;
            CPlayerPrefs.SetString("LastSyncPurchaseItems", JsonConvert.SerializeObject(m_lastSyncPurchaseItems));
        }
    }
    public void DoSync()
    {
        DataPath = string.Format("{0}/{1}_Business", "AndroidSyncData", AppFacade.Instance.GetDataManager().FireBaseData.FBUserID);
        Log.Info("##BusinessDataSync##sync data task start");
        Download(webData =>
        {   //取到同步数据 
            if (webData == null)
            {
                Log.Info("##BusinessDataSync##get sync data null");
            }
            else
            {
                //合并数据
                MergeResult mergeResult = MergeBusinessSyncData(BusinessSyncData.InitByLocal(), webData, LastSyncPurchaseItems);
                // When there are new local purchases, the merged record is uploaded first and
                // applied locally only if the upload succeeds. A failed upload leaves the baseline
                // unchanged, so the next DoSync computes the same increase again.
                if (mergeResult.isLocalChanged)
                {
                    Upload(mergeResult.data, result =>
                    {
                        Log.Info("##BusinessDataSync##upload sync data result=" + result);
                        if (result)
                        {
                            mergeResult.data.ApplyToLocal();
                            LastSyncPurchaseItems = mergeResult.data.PurchaseRecordDic();
                        }
                    });
                }
                else
                {
                    Log.Info("##BusinessDataSync##cover local sync data");
                    // Nothing new locally, so the remote record replaces the local one and becomes
                    // the baseline.
                    mergeResult.data.ApplyToLocal();
                    LastSyncPurchaseItems = mergeResult.data.PurchaseRecordDic();
                }
            }

        }, () => //没有同步数据
        {
            Log.Info("##BusinessDataSync##have no sync data");
            // First sync for this user: the whole local record is uploaded and, on success,
            // becomes the baseline.
            Upload(BusinessSyncData.InitByLocal(), result => 
            {
                Log.Info("##BusinessDataSync##upload sync data result=" + result);
                if (result)
                {
                    LastSyncPurchaseItems = BusinessSyncData.InitByLocal().PurchaseRecordDic();
                }
            });
        }, () => //出现错误
        {
            Log.Info("##BusinessDataSync##download sync data connect error");
        });
    }

    /// <summary>
    /// Routes error codes the same way DataSyncManager.download does, including result(null) when
    /// parsing fails.
    /// </summary>
    private void Download(Action<BusinessSyncData> result, Action NoData, Action NoConnect)
    {
        FireBaseGragh.GetJsonFormFirebaseData(DataPath, resultJson =>
        {
            BusinessSyncData downSyncData = null;
            try
            {
                downSyncData = JsonConvert.DeserializeObject<BusinessSyncData>(resultJson);
                Log.Info("##BusinessDataSync## downlod success : " + resultJson);
            }
            catch (Exception e)
            {
                Log.Error("##BusinessDataSync## downlod exception : " + e.Message);
            }
            result(downSyncData);

        }, (code, error) =>
        {
            Log.Error("##BusinessDataSync## downlod error : " + error);

            if (NoData != null && code == 9)
            {
                //没有数据
                NoData();
            }
            else if (code <= 4)
            {
                //连接不通
                if (NoConnect != null) NoConnect();
            }
            else
            {
                result(null);
            }
        });
    }
    /// <summary>
    /// 上传数据
    /// </summary>
    /// <param name="localData"></param>
    /// <param name="result"></param>
    private void Upload(BusinessSyncData localData, Action<bool> result)
    {
        var json = JsonConvert.SerializeObject(localData);
        Log.Info("##BusinessDataSync##upload sync data json= " + json);
        FireBaseGragh.UploadJsonToFirebaseData(DataPath, json, result);
    }

    /// <summary>
    /// 计算道具数量
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public static int AllItemCount(Dictionary<string, int> items)
    {
        if (items == null)
        {
            return 0;
        }
        int all = 0;
        foreach (var item in items.Keys)
        {
            all += items[item];
        }
        return all;
    }
    
    /// <summary>
    /// Merges into web. Without a baseline, every local count is added to the web count. With one,
    /// only the increase over the baseline is added: local a=3, baseline a=1, web a=2 gives an
    /// increase of 2 and web a=4. A count at or below the baseline adds nothing, and a key missing
    /// from the baseline counts in full.
    /// </summary>
    private static MergeResult MergeBusinessSyncData(BusinessSyncData local, BusinessSyncData web, Dictionary<string, int> lastItems)
    {
        MergeResult mergeResult = new MergeResult();
        Dictionary<string, int> purchaseRecordDic = local.PurchaseRecordDic();
        if (lastItems == null || lastItems.Count == 0)
        {//说没有上一次同步的数据,则使用全量合并
            if (purchaseRecordDic != null && purchaseRecordDic.Count > 0)
            {
                mergeResult.isLocalChanged = true;
                foreach (var pItem in purchaseRecordDic.Keys)
                {
                    web.AddPurchaseRecord(pItem, purchaseRecordDic[pItem]);
                }
            }
        }
        else
        {
            if (purchaseRecordDic != null && purchaseRecordDic.Count > 0)
            {
                int newC = 0;
                foreach (var pItem in purchaseRecordDic.Keys)
                {
                    newC = purchaseRecordDic[pItem];
                    if (lastItems.ContainsKey(pItem))
                    {
                        newC = newC - lastItems[pItem];
                    }
                    if (newC > 0)
                    {   //有增量,增量合并
                        mergeResult.isLocalChanged = true;
                        web.AddPurchaseRecord(pItem, newC);
                    }
                }
            }
        }
        if (mergeResult.isLocalChanged)
        {
            // TaggingPlayer reads ShopData.PurchasedItems, so that dictionary is swapped to the
            // merged counts to tag the player, then restored. Local data stays unchanged until
            // ApplyToLocal.
            DataManager dm = AppFacade.Instance.GetDataManager();
            Dictionary<string, int> oldDic = dm.ShopData.PurchasedItems;
            dm.ShopData.PurchasedItems = web.PurchaseRecordDic();
            dm.BusinessData.TaggingPlayer();
            web.PlayerTag = dm.BusinessData.PlayerTag;
            dm.ShopData.PurchasedItems = oldDic;
        }
        // data is always the web object, whether or not anything was added. isLocalChanged tells
        // the caller whether it must upload.
        mergeResult.data = web;
        return mergeResult;
    }


}
/// <summary>
/// PurchaseRecord holds item counts as a JSON string. Every read and change goes through
/// PurchaseRecordDic.
/// </summary>
public class BusinessSyncData
{
    /// <summary>PlayerTag</summary>
    [JsonProperty("PlayerTag")] public string PlayerTag { get; set; }
    /// <summary>购买记录</summary>
    [JsonProperty("PurchaseRecord")] public string PurchaseRecord { get; set; }
    /// <summary>
    /// Never returns null. A parse that yields null gives a new empty dictionary. A parse that
    /// throws is logged, and the empty dictionary created first is returned.
    /// </summary>
    public Dictionary<string, int> PurchaseRecordDic()
    {
        Dictionary<string, int> dic = new Dictionary<string, int>();
        try
        {
            dic = JsonConvert.DeserializeObject<Dictionary<string, int>>(this.PurchaseRecord);
            if (dic == null)
            {
                return new Dictionary<string, int>();
            }
            else
            {
                return dic;
            }
        }
        catch (Exception e)
        {
            Log.Exception(e);
        }
        return dic;
    }
    /// <summary>
    /// Parses the record, adds value to an existing key or creates the key, then writes the JSON
    /// back. Each call round-trips the whole record.
    /// </summary>
    public void AddPurchaseRecord(string key, int value)
    {
        Dictionary<string, int> dic = PurchaseRecordDic();
        if (dic.ContainsKey(key))
        {
            dic[key] += value;
        }
        else
        {
            dic.Add(key, value);
        }
        PurchaseRecord = JsonConvert.SerializeObject(dic);
    }

    public static BusinessSyncData InitByLocal()
    {
        BusinessSyncData d = new BusinessSyncData();
        d.PlayerTag = AppFacade.Instance.GetDataManager().BusinessData.PlayerTag;
        // Reads prefs key "PurchasedItem", the same key that ApplyToLocal writes.
        d.PurchaseRecord = CPlayerPrefs.GetString("PurchasedItem", string.Empty);
        return d;
    }

    /// <summary>
    /// Writes the counts to ShopData and to prefs, sets the tag, and only then calls
    /// ReTaggingPlayerOwingtoPay, after the tag is in place.
    /// </summary>
    public void ApplyToLocal()
    {
        DataManager dataManager = AppFacade.Instance.GetDataManager();
        dataManager.ShopData.PurchasedItems = PurchaseRecordDic();
        CPlayerPrefs.SetString("PurchasedItem", PurchaseRecord);
        dataManager.BusinessData.PlayerTag = PlayerTag;
        dataManager.BusinessData.ReTaggingPlayerOwingtoPay();
    }
}
class MergeResult
{
    /// <summary>
    /// False unless the merge added local purchases to the web record.
    /// </summary>
    public bool isLocalChanged = false;
    public BusinessSyncData data;
}
#endregion
