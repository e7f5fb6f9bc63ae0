/*
 * Boots the game's online side and its local notifications. Start requests the ad config by form
 * POST, using the sandbox or live endpoint by flag; if the reply is too short, lacks data or
 * fails, it falls back to the AdsConfig file in StreamingAssets, and any parse that yields data
 * stores it in CUtils.IronSrcData and raises LoadJson. Start also fetches the online background
 * list and then pre-downloads every world and subworld background over a local network, but only
 * once. GetFrom reads which notification opened the app, routes to the answer dialog or the daily
 * reward, and reschedules all notifications.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Text;
using System.Security.Cryptography;



public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public bool IsLoadSuccess = false;
    public bool showAnswer = false;

    public OnlineBackgroundList listBackgroundData = new OnlineBackgroundList();

    private string[] pushText = { "It's time to show your talent in Word Crossy.","Word Crossy get your brain power larger!", "New levels are waiting for you to unlock.",
        "Wonderful moment in Word Crossy, don’t miss it!","Boring day? Take words challenge in Word Crossy."};
    private string defaultText = "Stuck on current level?🤔 Try this word xxx!"; 
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Init();
		IronSourceAgent.InitInterstitial();

        UnityReportData.PlayerLogin();

        GetFrom();
    }

    /// <summary>
    /// Notification ids 1 to 3 are the answer hints scheduled in ActualSendAnswerNotification, and
    /// 301 is the online gift from SendNotification_Online. From Start, inlevel is false, so an
    /// answer launch only sets showAnswer; from a focus regain, inlevel is true, so the dialog
    /// opens at once and the flag stays false. Notifications are rescheduled on every call.
    /// </summary>
    public void GetFrom(bool inlevel = false)
    {
        int backType = IronSourceAgent.GetNotificationBackId();
        if (backType==1 || backType==2 || backType ==3)
        {
            showAnswer = true;
            if (inlevel==true)
            {
                showAnswer = false;
                DialogController.instance.ShowDialog(DialogType.AnswerDialog);
            }
            
        }
        if (backType ==301)
        {
            MyCanvasController.instance.DailyReward();
        }
        SendNotificationAWord();
    }

    /// <summary>
    /// Waits two seconds, then opens the back dialog.
    /// </summary>
    IEnumerator ShowBack()
    {
        yield return new WaitForSeconds(2);
        DialogController.instance.ShowDialog(DialogType.BackDialog);
    }

    void Update()
    {
    }

    void OnDestroy()
    {
    }

    void OnScreenClosedEvent()
    {
        
        // Reschedules the answer hints so they name the word for the current level.
        SendAnswerNotification();
    }

    void Init()
    {
        DownloadAdsData();

        // If the first call throws, the identical call is made once more; an exception from that
        // retry leaves Init.
        try
        {
            MonoSingleton<DownloadController>.Instance.GetString("http://game.example/wordMania/onlineimg", OnLoadBgLoadSucess, OnLoadBgLoadError);
        }
        catch (Exception)
        {
            MonoSingleton<DownloadController>.Instance.GetString("http://game.example/wordMania/onlineimg", OnLoadBgLoadSucess, OnLoadBgLoadError);
        }
    }

    void DownloadAdsData()
    {
        WWWForm wwwForm = new WWWForm();

        wwwForm.AddField("appid", Application.identifier);
        wwwForm.AddField("platform", "android");
        wwwForm.AddField("ver", 1);
        // DevelopmentOnly.isTestURL selects the sandbox endpoint, which has no retry; the live
        // endpoint is retried once if the call throws.
        if (DevelopmentOnly.isTestURL)
        {
            Debug.Log("测试服务器");
            MonoSingleton<DownloadController>.Instance.PostForm("http://api.sandbox.example/wordMania/initConfig",
                wwwForm, OnAdsDataCallback, OnAdsLoadError);
        }
        else
        {
            try
            {
                //正式服
                MonoSingleton<DownloadController>.Instance.PostForm("http://config.example/wordMania/initConfig",
                    wwwForm, OnAdsDataCallback, OnAdsLoadError);
            }
            catch (Exception)
            {
                MonoSingleton<DownloadController>.Instance.PostForm("http://config.example/wordMania/initConfig",
                    wwwForm, OnAdsDataCallback, OnAdsLoadError);
            }
        }
    }

    void OnAdsDataCallback(string text , Dictionary<string , string> responseHeaders)
    {
        Debug.Log("=====>" + text);

        // A body of 22 characters or fewer is treated as holding no config and goes straight to
        // the bundled file.
        if (text.Length > 22)
        {
            // Invalid JSON throws here, outside any catch; a body whose data is null is passed to
            // OnAdsLoadError as if it were an error, which takes the same fallback.
            IronSourceEntity entity = JsonConvert.DeserializeObject<IronSourceEntity>(text);
            if (entity.data != null)
            {
                CUtils.IronSrcData = entity.data;
                IsLoadSuccess = true;
                try
                {
                    // A failing LoadJson listener is only logged, so IsLoadSuccess stays true.
                    EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.LoadJson);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            else
            {
                OnAdsLoadError(text);
            }
        }
        else
        {
            // The bundled file is read through the same WWW-based GetString, which can open
            // StreamingAssets on every platform, Android's packed archive included.
            string JsonSteamingPath = string.Format("{0}{1}", Application.streamingAssetsPath, "/AdsConfig");

            MonoSingleton<DownloadController>.Instance.GetString(JsonSteamingPath, OnLocalCallback, OnLocalError);
        }
        
    }

    void OnLocalCallback(string text ,Dictionary<string , string> responseHeaders)
    {
        // If data is null, nothing is stored, no event fires and IsLoadSuccess stays false.
        IronSourceEntity entity = JsonConvert.DeserializeObject<IronSourceEntity>(text);
        if (entity.data != null)
        {
            CUtils.IronSrcData = entity.data;
            IsLoadSuccess = true;
            try
            {
                EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.LoadJson);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    void OnAdsLoadError(string error)
    {
        Debug.LogError("=====>"+error);
        string JsonSteamingPath = string.Format("{0}{1}", Application.streamingAssetsPath, "/AdsConfig");

        MonoSingleton<DownloadController>.Instance.GetString(JsonSteamingPath, OnLocalCallback, OnLocalError);
    }

    void OnLocalError(string error)
    {
        Debug.LogError(error);
    }

    /// <summary>
    /// Schedules the next-day online gift, the 13:00 daily reminder and the answer hints, then
    /// reports the notification setup.
    /// </summary>
    public void SendNotificationAWord()
    {
        SendNotification_Online(1, 0, 0, 0);

        SendNotification_Daily();
        SendAnswerNotification();
        UnityReportData.InitLocalNotification();
    }

    public void SendAnswerNotification()
    {
        try
        {
            // Looks up the player's furthest unlocked level; any index out of range throws, and
            // the empty catch below drops the hint without a message.
            GameLevel gl = GameLib.Instance.GetWordLib().worldlist[MonoSingleton<DataManager>.Instance.LevelData.UnlockedWorld].subworldlist[MonoSingleton<DataManager>.Instance.LevelData.UnlockedSubWorld].gamelevellist[MonoSingleton<DataManager>.Instance.LevelData.UnlockedLevel];
            // Answers are stored encrypted and split on '|' after decryption.
            List<string> answerList = CUtils.BuildListFromString<string>(DESEncrypt.DesDecrypt(gl.answers), '|');
            string[] progress = MonoSingleton<DataManager>.Instance.LevelData.LevelProgress;
            string msg = string.Empty;
            // With less progress than answers, the loop always takes the first answer: answers
            // CAT|ACT|TAC and empty progress give CAT. Otherwise the first progress entry
            // containing "0" picks the answer at the same index, so progress ["1","0"] gives ACT;
            // if no entry contains "0", msg stays empty and the hint is still sent.
            if (progress.Length == 0 || progress.Length < answerList.Count)
            {
                for (int i = 0; i < answerList.Count; i++)
                {
                    msg = answerList[0];
                }
            }
            else {
                for (int i = 0; i < progress.Length; i++)
                {
                    if (progress[i].Contains("0"))
                    {
                        msg = answerList[i];
                        break;
                    }
                }
            }

            ActualSendAnswerNotification(Language.Get("GAME_TITLE"), msg);
        }
        catch
        {
             
        }
       
    }

    /// <summary>
    /// Schedules the same hint under ids 1, 2 and 3, due in 2, 3 and 4 days; GetFrom recognises
    /// these ids when one of them opens the app.
    /// </summary>
    public void ActualSendAnswerNotification(string title, string message)
    {

        try
        {
            string content = string.Format(Language.Get("Noti_Answer_Des"), message);
            LocalNotification.SendNotification(1, new TimeSpan(2,0,0,0), 16200, title, content, "Answer", Language.Get("Noti_Answer_Title"));
            LocalNotification.SendNotification(2, new TimeSpan(3, 0, 0, 0), 16200, title, content, "Answer", Language.Get("Noti_Answer_Title"));
            LocalNotification.SendNotification(3, new TimeSpan(4, 0, 0, 0), 16200, title, content, "Answer", Language.Get("Noti_Answer_Title"));
        }
        catch
        {
            Debug.LogError("ActualSendAnswerNotification");
        }
    }

    /// <summary>
    /// 发送本地通知
    /// </summary>
    public void SendNotification(string title,List<string> message)
    {
        try
        {
            // Random.Range with ints excludes the upper bound, so any index is valid; an empty
            // list makes message[0] throw, which is caught and logged.
            string content = "Stuck on current level? try the word \"" + message[UnityEngine.Random.Range(0, message.Count)] + "\"";
            LocalNotification.SendNotification(1, new TimeSpan(2,0,0,0), 16200, title, content , string.Empty, string.Empty);
        }
        catch
        {
           Debug.LogError("CancalNotification_Online");
        }
    }

    /// <summary>
    /// The delay is always one day plus h:m:s, whatever day is passed; id 301 is the value GetFrom
    /// maps to the daily reward.
    /// </summary>
    public void SendNotification_Online(int day, int h, int m, int s)
    {
        try
        {
            LocalNotification.SendNotification(301, new TimeSpan(1, h, m, s), 16200, Language.Get("GAME_TITLE"), Language.Get("Noti_Reward_Des"), "OnlineGift", Language.Get("Noti_Reward_Title"));
            UnityReportData.SendDailyNotification();
        }
        catch (Exception error)
        {
            UnityEngine.Debug.LogError("CancalNotification_Online" + error);
        }
    }

    /// <summary>
    /// Two reminders, ids 202 and 203, due in 3 and 4 days; failures are swallowed without a log.
    /// </summary>
    public void SendNotification_backPlay()
    {
        try
        {
            string title = Language.Get("Noti_Back_Title");
            string msg = Language.Get("Noti_Back_Des");
            LocalNotification.SendNotification(202, new TimeSpan(3, 0, 0, 0), 16200, Language.Get("GAME_TITLE"), msg, "OnlineGift", title);
            LocalNotification.SendNotification(203, new TimeSpan(4, 0, 0, 0), 16200, Language.Get("GAME_TITLE"), msg, "OnlineGift", title);
            UnityReportData.SendDailyNotification();
        }
        catch (Exception e)
        {

        }
    }

    public void SendNotification_Daily()
    {
        try
        {
            // Aims at the next 13:00 local time: at 09:00 the delay is 4 hours; at 15:30 today's
            // 13:00 has passed, so tomorrow's is used and the delay is 21 hours 30 minutes.
            DateTime midnight = DateTime.Today;
            DateTime current = DateTime.Now;
            DateTime time = midnight.AddHours(13);
            TimeSpan delay = time.Subtract(current);
            if (delay < TimeSpan.Zero) {
                time = midnight.AddDays(1);
                time = time.AddHours(13);
                delay = time.Subtract(current);
            }
                

            int[] ids = new int[] { 401 };
            // If today's daily has been played, id 401 gets the second text; otherwise id 101 gets
            // the first. The saved id list is 401 in both cases.
            if (CUtils.IsDailyPlayed(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day))
            {
                LocalNotification.SendNotification(401, delay, 16200, Language.Get("GAME_TITLE"), Language.Get("Noti_Daily_Des2"), "Daily", Language.Get("Noti_Daily_Title2"));
            }
            else
            {
                LocalNotification.SendNotification(101, delay, 16200, Language.Get("GAME_TITLE"), Language.Get("Noti_Daily_Des"), "Daily", Language.Get("Noti_Daily_Title"));
            }
            CryptoPlayerPrefsX.SetIntArray("LocalNotification_Daily", ids);
        }
        catch (Exception EX)
        {
            Debug.LogError("LocalNotification_Daily"+EX);
        }
    }

    void FaceBookLogin()
    {
        FBSdkAgent.Login();
    }

    public void PostReportData(string name, Dictionary<string, string> parameters)
    {
        StartCoroutine(DoPost(name, parameters));
    }

    IEnumerator DoPost(string name, Dictionary<string, string> parameters)
    {
        yield return null;
    }

    private void OnLoadBgLoadError(string error)
    {

    }

    /// <summary>
    /// Replaces the whole background list; invalid JSON throws here before the download starts.
    /// </summary>
    private void OnLoadBgLoadSucess(string text, Dictionary<string, string> responseHeaders)
    {
        listBackgroundData = JsonConvert.DeserializeObject<OnlineBackgroundList>(text);

        StartCoroutine(DownLoadbackGround());
    }

    /// <summary>
    /// Runs only on a local-area connection such as Wi-Fi and only until the downloadbackground
    /// pref is set. Names run from world 1 to the world count, with j from 0 to the subworld count
    /// inclusive: world 2 with three subworlds gives 2, 2_1, 2_2 and 2_3. A missing list, world or
    /// URL ends the pass without setting the flag, so it runs again next time. Each image is
    /// fetched without the cache check and with no callback, so it only lands in the
    /// persistentDataPath file cache.
    /// </summary>
    public IEnumerator DownLoadbackGround()
    {
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            yield break;
        }
        // A failure reading the pref is ignored and the download goes ahead.
        try
        {
            if (CPlayerPrefs.GetBool("downloadbackground", false)) //已经下载完成
                yield break;
        }
        catch (Exception e)
        {

        }

        WordLib worldInfo = GameLib.Instance.GetWordLib();
        if (worldInfo == null) //未加载完成
            yield break;

        for (int i = 1; i <= worldInfo.GetWorldCount(); i++)
        {
            World world = worldInfo.GetWorldByIndex(i - 1);
            if (world == null) //未加载完成
                yield break;

            for (int j = 0; j <= world.GetSubWorldCount(); j++)
            {
                string bgName = ( j==0 ? i.ToString() : string.Format("{0}_{1}", i, j ));
                if (listBackgroundData == null)
                    yield break;

                string url = listBackgroundData.GetUrlByBackgroundName(bgName);
                if (url == string.Empty)
                    yield break;
                // Yielding the enumerator waits for each download and cache write, so images load
                // one at a time.
                yield return MonoSingleton<DownloadController>.Instance.GetTexture(url, null, 1280, 720, false);
            }
        }

        // Set only after every name has resolved to a URL.
        CPlayerPrefs.SetBool("downloadbackground", true); //设置已下载状态
    }
}
