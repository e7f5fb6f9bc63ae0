/**************************************************
 * CreatDate: 2017-12-07
 * Des      : 对AppFacade中各种Manager进行初始化的工具类
 **************************************************/
using System.Collections;
using UnityEngine;
using System;
using UnityEngine.Events;
using BetaLog;

public class AppSDK 
{
    /// <summary>
    /// Coroutine that adds the managers to AppFacade in a fixed order, yielding between groups;
    /// StartApp yields on it, so its later steps wait until the last manager here has been added.
    /// </summary>
    public static IEnumerator Init()
    {
        // Each StopWatchRecord label marks the point reached in this sequence, so the recorded
        // entries follow the order of the steps.
        NETSubTimeUtils.StopWatchRecord("Startapp DataManager Init");
        yield return AppFacade.Instance.AddManager<DataManager>("DataManager").Init(); // 其他Manager需要自该manager中获得需要的数据进行初始化。其他Manager通过事件（注册在EventUtilManager中）监听Datamanager数据的初始化。所以先完成其初始化工作才能通知其他Manager
        NETSubTimeUtils.StopWatchRecord("Startapp DataManager Init end");
        // Progress values here climb 40, 43, 45, 50, 55, 60, 65, between the 5 reported before
        // this method and the 75 reported after it in StartApp.
        yield return CUtils.SetLoadText(40);
        NETSubTimeUtils.StopWatchRecord("Startapp init 40");

        // Only DataManager's Init is yielded; every later manager is added and, where initialised
        // at all, initialised synchronously.
        AppFacade.Instance.AddManager<DownLoadManager>("DownloadManager"); //初始化下载类（用于关卡文件的下载）

        // Initialize runs synchronously, so it completes before BusinessConfigManager is added and
        // before the 43 update.
        AppFacade.Instance.AddManager<ResourceManager>("ResourceManager").Initialize(); //初始化资源读取
        NETSubTimeUtils.StopWatchRecord("Startapp init ResourceManager");
        yield return CUtils.SetLoadText(43);
        NETSubTimeUtils.StopWatchRecord("Startapp init 43");

        AppFacade.Instance.AddManager<BusinessConfigManager>("BusinessManager").Initilize();
        NETSubTimeUtils.StopWatchRecord("Startapp init BusinessConfigManager");
        yield return CUtils.SetLoadText(45);
        NETSubTimeUtils.StopWatchRecord("Startapp init 45");

        // These three get no init call here, only AddManager.
        AppFacade.Instance.AddManager<AppsflyerManager>("AppsflyerManager");
        AppFacade.Instance.AddManager<ReportDataManager>("ReportDataManager"); //初始化上服务器管理（类似数数，google analytics等），仅不同登入登出的功能
        AppFacade.Instance.AddManager<PurchaserManager>("PurchaserManager"); //初始化购买管理
        NETSubTimeUtils.StopWatchRecord("Startapp init PurchaserManager");
        yield return CUtils.SetLoadText(50);
        NETSubTimeUtils.StopWatchRecord("Startapp init 50");

        AppFacade.Instance.AddManager<SceneLoadManager>("SceneLoadManager"); //初始化场景加载管理类
        AppFacade.Instance.AddManager<UpdateWordBankManager>("UpdateWordBankManager");//更新字库管理初始化
        AppFacade.Instance.AddManager<LanguageManager>("LanguageManager"); //初始化多语言管理
        NETSubTimeUtils.StopWatchRecord("Startapp init LanguageManager");
        yield return CUtils.SetLoadText(55);
        NETSubTimeUtils.StopWatchRecord("Startapp init 55");

        // The string keys do not always match the type names: AdManager for ChannelAdsController
        // here, and TimerManager and AdjustManager below.
        AppFacade.Instance.AddManager<ChannelAdsController>("AdManager"); //初始化广告
        NETSubTimeUtils.StopWatchRecord("Startapp init AdManager");
        AppFacade.Instance.AddManager<LocalNotificationManager>("LocalNotificationManager");
        AppFacade.Instance.AddManager<AppResetDataManager>("AppResetDataManager");
        AppFacade.Instance.AddManager<ActivitysManager>("ActivitysManager"); //初始化其他活动管理
        NETSubTimeUtils.StopWatchRecord("Startapp init ActivitysManager");
        yield return CUtils.SetLoadText(60);
        NETSubTimeUtils.StopWatchRecord("Startapp init 60");

        AppFacade.Instance.AddManager<TimersManager>("TimerManager"); //计时器管理初始化
        AppFacade.Instance.AddManager<com.adjust.sdk.Adjust>("AdjustManager"); //初始化Adjust SDK
        AppFacade.Instance.AddManager<DataSyncManager>("DataSyncManager"); //数据同步初始化
        NETSubTimeUtils.StopWatchRecord("Startapp init DataSyncManager");
        yield return CUtils.SetLoadText(65);
        NETSubTimeUtils.StopWatchRecord("Startapp init 65");

        AppFacade.Instance.AddManager<AsyncTaskManager>("AsyncTaskManager"); //异步任务管理
        AppFacade.Instance.AddManager<RetentionLogic>("RetentionTaskManager"); //留存管理初始化
        AppFacade.Instance.AddManager<EventQuestManager>("EventQuestManager"); //事件任务初始化

        AppFacade.Instance.AddManager<EmailGatherManager>("EmailGatherManager");//email收集初始化
        NETSubTimeUtils.StopWatchRecord("Startapp init EmailGatherManager");
    }

    /// <summary>
    /// StartApp calls this from a 0.3 s timer set after AppSDK.Init has finished, so the managers
    /// above already exist.
    /// </summary>
    public static void InitFB()
    {
        // FBInitFinish is passed as the completion callback; FireBaseManager is added straight
        // after, without waiting for it.
        AppFacade.Instance.AddManager<FaceBookManager>("FaceBookManager").Init(FBInitFinish);

        // init firebase to get the latest facebook panel in right time.
        AppFacade.Instance.AddManager<FireBaseManager>("FireBaseManager");
    }

    /// <summary>
    /// Requires an active AppConnectSer in the loaded scenes when the callback fires, since
    /// FindObjectOfType looks it up each time.
    /// </summary>
    private static void FBInitFinish()
    {
        UnityEngine.Object.FindObjectOfType<AppConnectSer>().FBFinished = true;
    }
}
