/*
 * Starts the asset-bundle system once per app run, waits for it to become ready, and then keeps
 * the word library current for this build and language. Start runs InitAB only for the first
 * instance with openonlineLoad set, guarded by the static isload. The WaitAndLoadAB coroutine
 * polls the bundle manager and then triggers loading of all word libraries. Two paths decide
 * whether a newer library exists: the GlobalEvents.LoadJson event, and the config reply posted
 * when the app regains focus. Both call SubWordLibCanUpdate and, on true, start LaunchUpdater,
 * while IsWordLibLoading keeps a second download from starting while one runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using EventUtil;
using Facebook.Unity;
using GameDataEditor;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZKWCrypto;
using zcode.AssetBundlePacker;
using Sequence = DG.Tweening.Sequence;
using TweenCallback = DG.Tweening.TweenCallback;

public class UpdateLevel : MonoBehaviour {
	
	/// <summary>
	/// Set while LaunchUpdater's download is in flight and cleared when the Updater reports success
	/// or failure; if the Updater never finishes, every later LaunchUpdater run exits early.
	/// </summary>
	private bool IsWordLibLoading = false; // 词库是否在加载

	private Updater updater_ = null;    // 更新器

	
	private int times = 0; //广告用字段

	/// <summary>
	/// Static, so it survives scene loads and new instances: once InitAB has run, later instances
	/// skip bundle setup.
	/// </summary>
	private static bool isload = false;

	public bool openonlineLoad = true;

	void Awake()
	{
		
	}

	private bool canloop = true;

	private string versionname = "1";

	private bool downloadLoop = true;

	private string URL = "http://content.example/WordQuiz/";

	///<summary>
	///开始加载
	///</summary>
	private void Start () 
	{
		// Registered outside the try and regardless of isload, so every instance answers the event
		// until OnDestroy removes the listener.
		EventDispatcher.AddEventListener(GlobalEvents.LoadJson,OnLocalCallback);
		// A failure here is swallowed so the network check below still runs.
		try 
		{
			if (!isload && openonlineLoad)
			{
				InitAB();
				// Kept across scene loads so the coroutines started on this object keep running.
				DontDestroyOnLoad (gameObject);
				//设置近两次登陆时间差
				PlayerInfoUtils.SetNearLoginTime();
			}
		}
		catch (Exception e)
		{
		}
		
		try 
		{
			if (!IronSourceAgent.GetNetReachAble())
				GameAnalytics.fabridLogEvent("NetNotReachable");
		}
		catch (Exception e)
		{
		}
	}

	void OnDestroy()
	{
		EventDispatcher.RemoveEventListener(GlobalEvents.LoadJson,OnLocalCallback);
	}

	private void InitAB()
	{
		// Set before anything else, so even if setup throws, no other instance retries it.
		isload = true;
		try {

			// Removes the INITIAL_PATH folder and all its contents; any error from the delete is
			// ignored and setup continues.
			if(Directory.Exists(Common.INITIAL_PATH)) {
				Directory.Delete(Common.INITIAL_PATH, true);
			}
		} catch(Exception _e) {

		}
		// Both managers are switched to asset-bundle loading before the bundle manager is launched
		// and polled.
		ResourcesManager.LoadPattern = new AssetBundleLoadPattern();
		SceneResourcesManager.LoadPattern = new AssetBundleLoadPattern();
		var bundle =AssetBundleManager.Instance;
		bundle.WaitForLaunch();
		StartCoroutine(WaitAndLoadAB());
	}

	/// <summary>
	/// 等待AB包加载完,然后加载层级
	/// </summary>
	/// <returns></returns>
	IEnumerator WaitAndLoadAB(){
		yield return null;
   
		// Polls every 0.2 s with no time limit and ends only once the manager is ready or has
		// failed; the stored flag stays false until readiness.
		while (canloop)
		{
			yield return new WaitForSeconds(.2f);
			if (AssetBundleManager.Instance.IsReady) 
			{
				CPlayerPrefs.SetBool("AssetBundleManager",true);
				if (DevelopmentOnly.isTestURL)
				{
					Debug.Log("加载成功"+AssetBundleManager.Instance.Version);
				}
				// The numeric bundle version is kept as a string, and library loading starts only
				// after this point.
				versionname = AssetBundleManager.Instance.Version+string.Empty;
				canloop = false;
				// 下载所有词库
				GameLib.Instance.LoadAllWordLib();
			} 
			else if (AssetBundleManager.Instance.IsFailed) 
			{
				CPlayerPrefs.SetBool("AssetBundleManager",false);
				UnityReportData.AssetBundleManagerFailed();
				if (DevelopmentOnly.isTestURL)
				{
					Debug.Log("加载失败"+AssetBundleManager.Instance.ErrorCode);
				}
				canloop = false;
			}
			else
			{
				CPlayerPrefs.SetBool("AssetBundleManager",false);
			}
		}
	}
   
	
	
	/// <summary>
	/// json数据下载后回调
	/// </summary>
	#region 热更新
	void OnLocalCallback()
	{
		// The build id, not the language-table value, is what SubWordLibCanUpdate matches against
		// the config.
		string currentversion = Language.Get("AppVersion");
		currentversion = IronSourceAgent.GetBuildId();
		UnityEngine.Debug.Log("===> android" + currentversion);
		
		// 执行新的词库加载
		bool canupdate = SubWordLibCanUpdate(currentversion);
		if (canupdate)
		{
			StartCoroutine(LaunchUpdater());
		}
	}

	void OnLocalError(string error)
	{
		Debug.LogError(error);
	}

	IEnumerator LaunchUpdater(){
		string uri = URL;
		string currentversion = IronSourceAgent.GetBuildId();
		// Example: build id 42 and default language "EN " give the base URL followed by "42/EN/",
		// since Trim strips surrounding spaces from the code.
		uri += currentversion + "/" + Language.settings.defaultLangCode.Trim() + "/";
		Debug.Log("下载词库链接--->" + uri);
		// Checked after the URL is logged, so a call during a running download only logs and
		// exits.
		if(IsWordLibLoading)
			yield break;
		if (DevelopmentOnly.isTestURL)
		{
			Toast.instance.ShowMessage("词库正在下载",1.5f);
		}
		
		IsWordLibLoading = true;
		yield return new WaitForSeconds(0.02f);
		// Reuses an Updater already on this object, adding one only when absent.
		updater_ = gameObject.GetComponent<Updater>();
		if(updater_ == null)
			updater_ = gameObject.AddComponent<Updater>();
		List<string> url_group = new List<string>() { uri };
		updater_.StartUpdate(url_group);
		
		// downloadLoop is set again for each run, so a later run also waits for and reports its
		// own success or failure.
		downloadLoop = true;
		while(downloadLoop) {
			yield return new WaitForSeconds(0.05f);
           
			// Success needs IsDone without IsFailed, and a failed run falls to the next check
			// instead, so exactly one outcome ends the loop.
			if(updater_ != null && updater_.IsDone && !updater_.IsFailed) {
				downloadLoop = false;
				UnityEngine.Debug.Log("AB下载成功"+AssetBundleManager.Instance.Version);
				GameAnalytics.fabridLogEvent("UserDownLoadCiKuSuccessful");
				
				IsWordLibLoading = false;
				if (DevelopmentOnly.isTestURL)
				{
					Toast.instance.ShowMessage("词库下载成功",1.5f);
				}

			}
			if(updater_ != null && updater_.IsFailed) {
				downloadLoop = false;
				UnityEngine.Debug.Log("AB下载失败" + updater_.ErrorCode);
				GameAnalytics.fabridLogEvent("UserDownLoadCiKuFailed");
				IsWordLibLoading = false;
				if (DevelopmentOnly.isTestURL)
				{
					Toast.instance.ShowMessage("词库下载失败",1.5f);
				}
			}
		}
	}

	void OnApplicationFocus(bool focus)
    {
		#region 广告相关
		// times counts the focus changes; the first one, at launch, posts nothing, and each focus
		// regained after it posts the config request.
		if (times >= 1 )
		{
			if (focus)
			{
		
				{
					// The request carries the app identifier, a fixed platform of android and
					// status 1; the test flag picks the staging or the production endpoint, and
					// both reply to the same callbacks.
					WWWForm fromData = new WWWForm();
					fromData.AddField("appid",Application.identifier);
					fromData.AddField("platform","android");
					fromData.AddField("status","1");
			 
					
					if (DevelopmentOnly.isTestURL)
					{
						MonoSingleton<DownloadController>.Instance.PostForm("http://config-staging.example/wordMania/initConfig", fromData,
							OnAdsDataCallback, OnAdsLoadError);
					}
					else
					{
						MonoSingleton<DownloadController>.Instance.PostForm("http://config.example/wordMania/initConfig", fromData,
							OnAdsDataCallback, OnAdsLoadError);
					}
					

				}
			}
        }
		times++;
		
     #endregion   
    }
	#endregion

	
	//解析广告
	private void OnAdsDataCallback(string text, Dictionary<string, string> responseHeaders)
	{
		
		// Replies of 22 characters or fewer are ignored without parsing.
		if (text.Length>22)
		{
           IronSourceEntity entity=JsonConvert.DeserializeObject<IronSourceEntity>(text);
           
	       // Only a reply with data present leads on to the update check, which itself reads the
	       // config stored in CUtils.IronSrcData.
	       if (entity.data!=null)
	       {
		       string[] temps = entity.data.FileInit.updateversion.Split(',');

		       // 执行新的词库加载
		       string currentversion = Language.Get("AppVersion");
		       // Matched on the build id, as OnLocalCallback does: the key the library config is keyed by.
		       currentversion = IronSourceAgent.GetBuildId();
		       bool canupdate = SubWordLibCanUpdate(currentversion);
		       if (canupdate)
		       {
			       StartCoroutine(LaunchUpdater());
		       }
	       }
	       }
	
		
	}

	/// <summary>
	/// 访问广告失败
	/// </summary>
	/// <param name="error"></param>
	private void OnAdsLoadError(string error)
	{
		
			 
		Debug.LogError("OnAdsLoadError"+error);
		 
	}
	
    /// <summary>
    /// 词库是否可以下载
    /// </summary>
    /// <param name="currentversion">当前的buildid</param>
    /// <returns></returns>
    private bool SubWordLibCanUpdate(string currentversion)
    {
	    // Any exception, such as an entry without a colon or a non-numeric version, is logged and
	    // gives false.
	    try
	    {
		    string config = string.Empty;
		    // Only EN, DE and FR have a config; for any other code config stays empty, its single
		    // empty entry is skipped, and the result is false.
		    if (Language.settings.defaultLangCode == "EN")
		    {
			    config = CUtils.IronSrcData.FileInit.ENWordLibConfig;
		    }else if (Language.settings.defaultLangCode == "DE")
		    {
			    config = CUtils.IronSrcData.FileInit.DEWordLibConfig;
		    }else if (Language.settings.defaultLangCode == "FR")
		    {
			    config = CUtils.IronSrcData.FileInit.FRWordLibConfig;
		    }
		    Debug.Log("==>config"+config);
				
		    // The config is a ';'-separated list of buildId:version pairs. Example: "41:3;42:7"
		    // with build id 42 and a local bundle version of 6 matches "42:7", and 7 > 6 returns
		    // true.
		    string[] entries = config.Split(';');
		    Debug.Log("==>长度"+entries+":"+entries[0]);
		    
		    for (int i = 0; i < entries.Length; i++)
		    {
			    // Entries of two characters or fewer, such as a trailing empty piece, are skipped;
			    // a matching build id whose version is not higher keeps the scan going.
			    if (entries[i].Length > 2)
			    {
				    string[] subs = entries[i].Split(':');
				    if (subs[0] == currentversion && int.Parse(subs[1]) > AssetBundleManager.Instance.Version)
				    {
					    Debug.Log(AssetBundleManager.Instance.Version + "<---------------需要更新------------->" + subs[1]);
					    if (DevelopmentOnly.isTestURL)
					    {
						    Toast.instance.ShowMessage("需要更新"+subs[1],1.5f);
					    }

					    return true;
				    }
			    }
		    }
		    if (DevelopmentOnly.isTestURL)
		    {
			    Toast.instance.ShowMessage("不需要更新"+currentversion ,1.5f);
		    }
		    
	    }
	    catch (Exception e)
	    {
		    Debug.LogError("解析出错---!");
		    return false;
	    }


	    return false;
    }
}
