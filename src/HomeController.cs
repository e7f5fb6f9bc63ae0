/*
 * Runs the home screen. Button handlers open the map world or the daily canvas, show dialogs or
 * open a URL. ReActive runs when the screen returns: it resets the background, slides the side
 * buttons back in, and shows either the daily reward or a promote dialog that is waiting. A
 * promote request made while counted dialogs are open is held in shouldShowPromoteDialog.
 * OnFirstBatchDialogClosed or the next ReActive then shows it. Handlers are attached only while
 * the object is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using EventUtil;
using DG.Tweening;

public class HomeController : BaseController {
    public Button playButton;
    public GameObject DailyGameObject;
    public GameObject NewDailyIcon;
    public CanvasGroup DailyToast;
    public Button DailyButton;
    public GameObject DailyLock;
    public static bool TipsForButterFly = false;

 
    public GameObject neitui;

    public void ClickPlayButton()
    {
        GlobalGameValue.instance.isDailyLevel = false;
        Sound.instance.PlayButton(Sound.Button.Default);
        MyCanvasController.instance.ShowCanvas(MyCanvasType.MapWorld);
        mapWorld.SetActive(true);
        // Daily levels stay locked until the absolute unlocked level reaches 22. For example, at
        // 21 the lock overlay shows on the map, and at 22 it is hidden.
        if (MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsUnlockLevel < 22)
        {
            DailyLock.SetActive(true);
        }else
        {
            DailyLock.SetActive(false);
        }
        UnityReportData.HomeGamePlay();
    }

    public void ClickDailyButton()
    {
        Sound.instance.Play(Sound.Others.MainButton, 1f);
      
        // Below level 22 the daily canvas stays closed. Instead, the toast fades in over 0.3 s,
        // waits 2 s and fades out over 0.3 s. The button stays disabled for those 2.6 s, so taps
        // during the toast start no new fades.
        if (MonoSingleton<DataManager>.Instance.LevelData.CurrentAbsUnlockLevel < 22)
        {
            DailyButton.interactable = false;
            DailyToast.DOFade(1f, 0.3f).OnComplete(()=>{
                DailyToast.DOFade(0f, 0.3f).SetDelay(2).OnComplete(()=>{
                    DailyButton.interactable = true;
                });
            });
        }
        else
        {
            MyCanvasController.instance.ShowCanvas(MyCanvasType.Daily);
        }
    }


    public void ClickPromotionIphoneX()
    {
        DialogController.instance.ShowDialog(DialogType.PromotionIphoneX);
        UnityReportData.MainButtonShare();
        Sound.instance.PlayButton(Sound.Button.Default);
    }

    public void ClickNeitui()
    {
        Application.OpenURL(CUtils.IronSrcData.RecommendationURL);

    }
    
    
     public override void ReActive(){
      bool showingPromote = false;
      // The null argument means the background reset has no completion callback.
      // HandleShouldHide(true) adds 0.5 s before the buttons slide in.
      EventDispatcher.TriggerEvent<string,Action>(GlobalEvents.BackgroundReset,"bg",null);
        HandleShouldHide(true);
        if(MyCanvasController.instance){
            // An opened daily reward counts as a first-batch dialog, and its close event
            // decrements the count. A promote request that arrives while it is open is shown after
            // it closes. The promote dialog is shown here only if it was requested earlier and no
            // daily reward opened.
            if(MyCanvasController.instance.TryShowDailyReward()){
                //Daily reward and promote cant show from home at same time
                if(DialogController.instance && DialogController.instance.current){
                    DialogController.instance.current.onDialogClosed += OnFirstBatchDialogClosed;
                }
                FirstBatchShowingDialogCount ++;
            }else if(shouldShowPromoteDialog){
                //Show Promote Dialog
                showingPromote = true;
                if(PromoteController.Instance){
                    PromoteController.Instance.ShowPromoteDialog();
                    PromoteController.Instance.ShowClaimFreeHintDialog();
                }
                shouldShowPromoteDialog = false;
            }
        }

    }

    public void ShowScoreDialog(){
        DialogController.instance.ShowDialog(DialogType.ShareScoreDialog);
    }

    /// <summary>
    /// Counts the first-batch dialogs still open, and the promote dialog waits until this reaches
    /// zero. shouldShowPromoteDialog marks a request that is waiting.
    /// </summary>
    int FirstBatchShowingDialogCount = 0;

    bool shouldShowPromoteDialog = false;

    private void OnFirstBatchDialogClosed(Dialog dialog){
        FirstBatchShowingDialogCount --;
        if(FirstBatchShowingDialogCount == 0 && shouldShowPromoteDialog){
            PromoteController.Instance.ShowPromoteDialog();
            PromoteController.Instance.ShowClaimFreeHintDialog();
            shouldShowPromoteDialog = false;
        }
    }

    private void OnShowPromoteDialog(){
        if(FirstBatchShowingDialogCount == 0){
            PromoteController.Instance.ShowPromoteDialog();
            PromoteController.Instance.ShowClaimFreeHintDialog();
            shouldShowPromoteDialog = false;
        }else{
            shouldShowPromoteDialog = true;
        }
    }

    private void OnShowDailyReawrd(){
    }

    // Attached each time the home screen shows; OnDisable detaches them when it hides.
    void OnEnable () {
        EventDispatcher.AddEventListener(GlobalEvents.LoadJson, OnLoadDataSuccess);
        EventDispatcher.AddEventListener(GlobalEvents.ShowPromoteDialog, OnShowPromoteDialog);
        EventDispatcher.AddEventListener(GlobalEvents.ShowDailyReawrd, OnShowDailyReawrd);
	}

    void OnLoadDataSuccess()
    {
        // The check is case-sensitive, so only the exact string "true" shows neitui; "True" hides
        // it.
        if (CUtils.IronSrcData.ShowRecommendation.Equals("true"))
            neitui.SetActive(true);
        else
            neitui.SetActive(false);
    }

    /// <summary>
    /// Detaches the handlers OnEnable attached; they are attached again when the object is enabled
    /// again.
    /// </summary>
    void OnDisable()
    {
        EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.LoadJson, OnLoadDataSuccess);
        EventDispatcher.RemoveEventListener(GlobalEvents.ShowPromoteDialog, OnShowPromoteDialog);
        EventDispatcher.RemoveEventListener(GlobalEvents.ShowDailyReawrd, OnShowDailyReawrd);
    }

    public Transform[] slideAniList;


    public GameObject mapWorld;


    #region
    /// <summary>
    /// Sliding in adds 0.5 s to the delay, while hiding uses the delay as given. For example, with
    /// delay 0.2, sliding in starts at 0.7 s and lasts 0.5 s, and hiding starts at 0.2 s and lasts
    /// 0.3 s.
    /// </summary>
    public void HandleShouldHide(bool show,float delay = 0){
        if (show)
        {
            StartCoroutine(SlideOpt(show, delay + 0.5f));
        }
        else
        {
            StartCoroutine(SlideOpt(show, delay));
        }
    }

    /// <summary>
    /// Snaps every slideAniList entry without tweening, to the end points SlideOpt uses: local x 0
    /// for in and 220 for out.
    /// </summary>
    public void SlideOptAtOnce(bool isIn)
    {
        if (isIn)
        {
            for (int i = 0; i < slideAniList.Length; i++)
            {
                slideAniList[i].SetLocalX(0);
            }
        }
        else
        {
            for (int i = 0; i < slideAniList.Length; i++)
            {
                slideAniList[i].SetLocalX(220);
            }
        }
    }

    IEnumerator SlideOpt(bool isIn, float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        if (isIn)
        {
            for (int i = 0; i < slideAniList.Length; i++)
            {
                slideAniList[i].DOLocalMoveX(0, 0.5f);
            }
        }
        else
        {
            for (int i = 0; i < slideAniList.Length; i++)
            {
                slideAniList[i].DOLocalMoveX(220, 0.3f);
            }

        }
    }
    #endregion
}

/// <summary>
/// Serializable so that Unity can store it as a field of a component.
/// </summary>
[System.Serializable]
public class CustomArray
{
    public Transform[] slideAniArray;
}
