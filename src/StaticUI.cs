/*
 * Holds the global settings panel and handles the Escape key across scenes. Escape is ignored in
 * Init and while any dialog is open or closing. Otherwise it closes an open settings panel once
 * its animation has ended, opens the quit dialog in Login, and elsewhere opens settings unless a
 * map sidebar, daily panel, special hint, win dialog or user guide is flagged as showing. Until
 * InitStatUI has run, ShowSetting only shows a toast and the two query methods return false.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 全局静态UI的管理类
/// <para>使用单例模式</para>
/// </summary>
public class StaticUI : MonoSingleton<StaticUI> {

	public SettingPanel settingPanel;   //设置界面类

	bool InitFinished = false;

    //各种UI正在显示的状态
    public bool isMapSidebarShowing;
    public bool isMapDailyShowing;
    public bool isSpecialHintShowing;
    public bool isWinDialogShowing;
    public bool isUserGuideShowing;

	public bool isDialogInClosing;

	void Start () {
		MonoSingleton<StaticUI>.CreateSingleton ();
	}

	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)) {
			string scene = SceneManager.GetActiveScene().name;
			if(scene.Equals("Init")){
				return;
			}
			if(DialogController.instance.IsDialogShowing() || isDialogInClosing)
				return;
			if(IsSettingShowing()){
                // While the animation is still playing, the key press is dropped rather than
                // queued.
                if (!IsSettingAnimPlaying())
                {
                    ShowSetting(false);
                }
			}else{
				if(scene.Equals("Login")){
                        DialogController.instance.ShowDialog(DialogType.QuitDialog);
				}else{
					if(isMapSidebarShowing || isMapDailyShowing || isSpecialHintShowing || isWinDialogShowing || isUserGuideShowing){
						return;
					}
					ShowSetting(true);
				}
			}
		}
	}

    /// <summary>
    /// 开始初始化界面
    /// </summary>
    public void InitStatUI()
    {
        // Called from StartApp after AppSDK.Init.
        InitFinished = true;
        if (settingPanel != null)
            settingPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示设置界面
    /// </summary>
    /// <param name="showOrHide"></param>
    public void ShowSetting(bool showOrHide,bool immediate = false)
    {
        if (!InitFinished)
        {
            Toast.instance.ShowMessage("Setting Panel not Init Finished", 1.5f, ToastPositionEnum.low);
            return;
        }

        if (showOrHide)
        {
            settingPanel.ShowOrHide(true, immediate);
            Sound.instance.Play(Sound.Others.PanelShow);
        }
        else
        {
            settingPanel.ShowOrHide(false, immediate);
            Sound.instance.Play(Sound.Others.PanelClose);
        }
    }

    public bool IsSettingShowing()
    {
        if (!InitFinished)
            return false;
        return settingPanel.IsShowing();
    }

    public bool IsSettingAnimPlaying()
    {
        if (!InitFinished)
            return false;
        return settingPanel.IsAnimPlaying();
    }
}
