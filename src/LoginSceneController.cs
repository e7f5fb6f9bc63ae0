/*
 * Drives the login scene: it shifts the layout for iPhone X, starts data sync on the first load
 * after launch, and decides whether to show the Facebook sign-in and promotion dialogs. The
 * promotion dialog can be requested both by the ShowPromoteDialog event and by the start-up check.
 * isShowPromoteDialog stops the start-up check from showing it again once the event has done so.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;

public class LoginSceneController : MonoBehaviour {
	public Text VersionText;
    private bool isShowPromoteDialog;
    private bool isDailyRewardShowing;

    public Transform[] IphonexTransforms;   //IphonexLogin模式下需要调整位置的组件

    private void Start()
    {

        ReViewIphoneX();
        EventUtil.EventDispatcher.AddEventListener(GlobalEvents.ShowPromoteDialog, OnShowPromoteDialog);

		//开发目的
		if (VersionText) {
			VersionText.gameObject.SetActive (false);
		}

		//加载本地数据
		if( AppFacade.Instance.GetDataManager().ProcessData.FirstLoadLoginScene ){
			//关卡数据不会立刻处理，需要等到存档恢复后，才会积累所有的关卡数据，顾需要调换执行同步数据的顺序
			AppFacade.Instance.GetDataSyncManager ().OnAppStart ();
		}

       

        _CheckToShowDialog();

        AppFacade.Instance.GetDataManager().ProcessData.FirstLoadLoginScene = false;

    }

    /// <summary>
    /// Iphonex机型适配位置
    /// </summary>
    void ReViewIphoneX()
    {
        if (CUtils.IsIphoneX())
        {
            for (int i = 0; i < IphonexTransforms.Length; i++)
            {
                // A duration of 0 applies the 45-unit shift at once; a blendable move adds to any
                // other moves on the same transform.
                IphonexTransforms[i].DOBlendableLocalMoveBy(new Vector3(0,-45f,0),0,false);
            }
        }
    }

    void OnDestroy () {
		EventUtil.EventDispatcher.RemoveEventListener(GlobalEvents.ShowPromoteDialog, OnShowPromoteDialog);
    }
		
    /// <summary>
    /// 玩家点击玩游戏按钮
    /// </summary>
    public void ClickPlayButton()
    {
        ReportDataManager.HomeGamePlay ();
        AppFacade.Instance.GetSceneLoadManager().LoadSceneAsync("Map");

        Sound.instance.PlayButton(Sound.Button.Default);
    }

    /// <summary>
    /// 显示弹窗
    /// </summary>
    private void OnShowPromoteDialog() {

        if (!isDailyRewardShowing)
        {
            PromoteController.Instance.ShowPromoteDialog();
            PromoteController.Instance.ShowClaimFreeHintDialog();
            isShowPromoteDialog = true;
        }
        else
        {
            // Clearing the flag leaves the start-up check free to show the dialog later.
            isShowPromoteDialog = false;
        }
    }

    /// <summary>
    /// ShareScoreDialog
    /// </summary>
    public void ShowScoreDialog()
    {
        DialogController.instance.ShowDialog(DialogType.ShareScoreDialog);
    }

    /// <summary>
    /// 检测是否要显示Dialog
    /// </summary>
    private void _CheckToShowDialog()
    {
        _CheckToShowFbSignDisloag();

        if (!isShowPromoteDialog)
        {
            PromoteController.Instance.ShowPromoteDialog();
            PromoteController.Instance.ShowClaimFreeHintDialog();
            isShowPromoteDialog = true;
        }
    }

    /// <summary>
    /// 检测是否要显示facebook登陆奖励panel
    /// </summary>
    private void _CheckToShowFbSignDisloag()
    {
        // All three must hold: CUtils.GetDays is at least 2, the login gift is not yet claimed,
        // and GetFacebookPanelCanShow allows the panel.
        if (CUtils.GetDays() >= 2 && !CPlayerPrefs.GetBool("GetFacebookLoginGift", false) && CUtils.GetFacebookPanelCanShow())
        {
            DialogController.instance.ShowDialog(DialogType.FBSignIn);
        }
    }
}
