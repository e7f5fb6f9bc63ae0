/*
 * Counts finished sign-ins in CPlayerPrefs and, on the counts named in the summary below, shows a
 * push dialog chosen by the ad manager's push state. Static helpers serve a notification toggle,
 * which opens settings or requests permission, and remove push authorization.
 */
using BetaLog;
using UnityEngine;
using EventUtil;

/// <summary>
/// 推送
/// 第一次和第二次签到后各弹出一次
/// 之后每签到7次弹出一次
/// </summary>
public class PushLogic : MonoBehaviour {

    void Start() {
        // The count is loaded before subscribing, so the first SignFinished continues the saved
        // count.
        signedCount = CPlayerPrefs.GetInt(signCountKey);
        Log.Info("签到次数 >>>> " + signedCount);
        EventDispatcher.AddEventListener(GlobalEvents.SignFinished, HandlePush);
    }

    private void OnDestroy() {
        EventDispatcher.RemoveEventListener(GlobalEvents.SignFinished, HandlePush);
    }
    
    // Update is called once per frame
    void Update() {

    }
    
    #region 底层接口
    const string signCountKey = "signCountKey";
    int signedCount = 0;

    public void HandlePush()
    {
        signedCount++;
        Log.Info("finish sign " + signedCount);
        // The count is saved on every sign-in, so the schedule survives restarts.
        CPlayerPrefs.SetInt(signCountKey, signedCount);
        // For example, counts 1, 2, 7 and 14 open the prompt, while 3 to 6 and 8 to 13 do not.
        if (signedCount == 1 || signedCount == 2 || (signedCount > 2 && (signedCount % 7) == 0)) {
            OpenPush();
        }
    }
    #endregion

    /// <summary>
    /// 打开推送通知，区分三种状态
    /// </summary>
    public static void OpenPush() {
        AdManager _adManager = AppFacade.Instance.GetAdManager();
       
        int pushState = _adManager.GetPushState();
        // State 1 shows the dialog only when the stored "disableNotiKey" flag is true. Any state
        // other than 0, 1 or 2 shows nothing.
        if (pushState == 0)
        {
            DialogController.instance.ShowDialog(DialogType.PushDisAbleDialog);
        }else if (pushState == 1)
        {
            bool isOpen = CPlayerPrefs.GetBool("disableNotiKey");
            if (isOpen)
            {
                DialogController.instance.ShowDialog(DialogType.PushDialog);
            }
        }else if (pushState == 2) //android
        {
            DialogController.instance.ShowDialog(DialogType.PushDialog);
        }
        
    }

    /// <summary>
    /// 打开推送通知，区分三种状态
    /// </summary>
    public static void LocalNotificationToggleOpenPush()
    {
        AdManager _adManager = AppFacade.Instance.GetAdManager();

        int pushState = _adManager.GetPushState();
        // Unlike OpenPush, this method does nothing for state 1.
        if (pushState == 0)
        {
            DialogController.instance.ShowDialog(DialogType.PushContinueDialog);
            //打开系统设置
            MonoSingleton<StaticUI>.Instance.ShowSetting(true);
        }
        else if (pushState == 2) //android
        {
            Log.Info("申请原生端权限>>>>");
            AppFacade.Instance.GetAdManager().RequestPushAuthentication();
        }
        
    }

    /// <summary>
    /// 关闭推送通知
    /// </summary>
    public static void RemovePush() {
        IronSourceAgent.RemovePushAuthentication();
    }
}
