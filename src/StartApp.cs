/*
 * Runs the start-up sequence as a coroutine: app config, then all managers via AppSDK.Init, then
 * static UI, the language check and the server/local config load, reporting loading percentages
 * between steps. Facebook and Firebase setup is deferred 0.3 s on a timer. Once config loading has
 * been started it raises DataManagerInitFinish, which makes Main begin loading the next scene, and
 * it finally reports 99.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 启动游戏
/// </summary>
public class StartApp : MonoBehaviour 
{

	[SerializeField]
	AppConnectSer AppConnectSer;

	void Start()
	{
		StartCoroutine(Startapp());
	}

	public IEnumerator Startapp()
	{
        NETSubTimeUtils.StopWatchRecord("Startapp");
        yield return CUtils.SetLoadText(2);
        NETSubTimeUtils.StopWatchRecord("Startapp text2");
        AppConfig.Init(); //初始化设置
        NETSubTimeUtils.StopWatchRecord("Startapp AppConfig.Init");
        yield return CUtils.SetLoadText(5);
        NETSubTimeUtils.StopWatchRecord("Startapp text5");
        yield return AppSDK.Init(); //各种管理启动
        NETSubTimeUtils.StopWatchRecord("Startapp AppSDK.Init");
        yield return CUtils.SetLoadText(75);
        NETSubTimeUtils.StopWatchRecord("Startapp 75");

        // 打个0.3秒的延迟 好流畅
        TimersManager.SetTimer(this, 0.3f, () => { 
            NETSubTimeUtils.StopWatchRecord("Startapp InitFB1");
            AppSDK.InitFB();
            NETSubTimeUtils.StopWatchRecord("Startapp InitFB2");
        });
        MonoSingleton<StaticUI>.Instance.InitStatUI();
        NETSubTimeUtils.StopWatchRecord("Startapp InitStatUI");

		yield return CUtils.SetLoadText(80);
        NETSubTimeUtils.StopWatchRecord("Startapp 80");
        AppFacade.Instance.GetLanguageManager().CheckLanguage(); //语言管理初始化,需要贴图信息
        NETSubTimeUtils.StopWatchRecord("Startapp CheckLanguage");
        yield return CUtils.SetLoadText(85);
        NETSubTimeUtils.StopWatchRecord("Startapp 85");

        // StartLoad takes two callbacks: the local one runs the per-day, per-launch and preload
        // logic, and the server one checks app resources. This coroutine does not wait for either
        // before continuing.
        this.AppConnectSer.StartLoad(OnLoadServerConfigFinish, OnLoadLocalConfigFinish);
        NETSubTimeUtils.StopWatchRecord("Startapp StartLoad");
        yield return CUtils.SetLoadText(96);
        NETSubTimeUtils.StopWatchRecord("Startapp 96");

        

        // Raised after StartLoad returns, which may be before its callbacks have run.
        EventUtil.EventDispatcher.TriggerEvent(GlobalEvents.DataManagerInitFinish);
        NETSubTimeUtils.StopWatchRecord("Startapp DataManagerInitFinish");
        AppFacade.Instance.GetAdManager().SetGameLevel(AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel); //设置每次通关后的进度，达到某些条件时，进行广告请求
        NETSubTimeUtils.StopWatchRecord("Startapp SetGameLevel");
        yield return CUtils.SetLoadText(99);
        NETSubTimeUtils.StopWatchRecord("Startapp 99");
    }

	//加载服务器配置数据完成回调
	private void OnLoadServerConfigFinish(){
		CheckAppRes ();
	}

	private void OnLoadLocalConfigFinish(){
        LoginPerDay.Init(); 
        LoginPerTime.Init();
        Preload.Init ();
	}

	private void CheckAppRes(){
		AppResources.Check();
	}
}
