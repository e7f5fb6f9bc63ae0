/*
 * Runs the loading screen: it shows progress percentages from StartAppLoading events, begins
 * loading the next scene asynchronously once DataManagerInitFinish fires, and holds activation
 * until progress reaches 99. The next scene is PlayScene when the current unlocked level is 1, and
 * Login otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BetaLog;

public class Main : MonoBehaviour {

	public Text progressText;
	private AsyncOperation async;
    private int nowProcess;
    private bool spineFinish;//动画播放结束
    private bool asyncLoadSceneFinish;//场景加载都结束了
	public Image loading;
	private bool isFirst;


	void Awake () {
		EventUtil.EventDispatcher.AddEventListener (GlobalEvents.DataManagerInitFinish, StartLoading);
		EventUtil.EventDispatcher.AddEventListener<int> (GlobalEvents.StartAppLoading, SetLoadingProgress);
	}

    void Start()
    {
        Log.Info("<-----WordCrossy Start----->");
    }

	private void SetLoadingProgress(int progress){
		progressText.text = progress + "%";
		loading.fillAmount = progress / 100f;


		// Only the exact value 99 triggers the switch; 98 or 100 do not.
		if (progress == 99) {
			DataLoadFinished ();
		}
	}

	void OnDestroy () {
		EventUtil.EventDispatcher.RemoveEventListener (GlobalEvents.DataManagerInitFinish, StartLoading);
		EventUtil.EventDispatcher.RemoveEventListener<int> (GlobalEvents.StartAppLoading, SetLoadingProgress);
	}

	/// <summary>
	/// 设置场景加载完成
	/// </summary>
	public void DataLoadFinished(){
		// The first-level path skips the StartSpine animation.
		if(!isFirst)
			SpineStart ();
		
        //切换场景
		async.allowSceneActivation = true;

        //数数
        ReportDataManager.Home_loaded_end();
        ReportDataManager.Loadlevel1();
	}

    /// <summary>
    /// 开始加载场景
    /// </summary>
    private void StartLoading()
    {
		LoadNextScene ();
    }
		

	/// <summary>
	/// 加载下个场景
	/// </summary>
	private void LoadNextScene(){
		//首关进入游戏界面,否则进入登录界面
		async = SceneManager.LoadSceneAsync (GetLoadScene ());
        if (async == null)
            return;
        // Holding activation lets the scene load in the background while the progress bar keeps
        // running.
        async.allowSceneActivation = false;

        //数数 9.26版本需求：定义主界面开始加载事件和主界面加载结束事件
        ReportDataManager.Home_loaded_start();
    }


	void SpineStart(){
		//播放加载动画
		EventUtil.EventDispatcher.TriggerEvent (GlobalEvents.StartSpine);
	}

	string GetLoadScene(){
		if (AppFacade.Instance.GetDataManager ().LevelData.CurrentAbsUnlockLevel == 1) {
			isFirst = true;
			return "PlayScene";
		}

		isFirst = false;
		// Tells LoginSceneController to run its first-load data sync.
		AppFacade.Instance.GetDataManager ().ProcessData.FirstLoadLoginScene = true;
		return "Login";
	}
}
