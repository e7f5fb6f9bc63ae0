/*
 * Decides when ads may show, shows them through IronSourceAgent, and counts rewarded videos.
 * Gating reads the ads config from business data and player and level state from the data manager.
 * Start subscribes to purchase, config, tag and availability events, and OnDestroy removes the
 * same handlers. Init runs once: it either turns ads off for players who removed them or starts
 * the SDK. Each *VideoIsAvailable check runs NormalVideoIsAvailable first, then per-placement
 * gates. Show*RewardVideo registers a reward callback whose coroutine shows a dialog and
 * increments the shared VideoShowTimes counter.
 */
using System;
using System.Collections;
using EventUtil;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Placement keys. Each is passed to StartListening as the event name, compared in
    /// OnRewardVideoRewarded to pick the reward config, and passed to IsExitEvent for the cooldown
    /// check.
    /// </summary>
    public static readonly string REWARD_SHOP = "shop_rewarded_video";
    public static readonly string REWARD_GAME = "game_rewarded_video";
    public static readonly string REWARD_LACKCOIN = "lackcoin_rewarded_video";
    public static readonly string REWARD_BONUSWORD = "bonusword_rewarded_video";
    public static readonly string REWARD_SUBWORLD = "subworld_rewarded_video";
    public static readonly string REWARD_WHEEL = "wheel_rewarded_video";

    //ad启动状态
    private bool rewardVideoAvailable;

    /// <summary>
    /// Set on the first Init call, so later scene loads that call Init again do not re-run SDK
    /// setup.
    /// </summary>
    private bool isInit;

    void Start()
    {
        // All three config events go to OnConfigDataGot, so interstitial limits are applied from
        // local config, after a server success, and after a server failure alike.
        EventDispatcher.AddEventListener<IapItem>(GlobalEvents.PurchaseSuccessful, OnPurchaseSucceed);
        EventDispatcher.AddEventListener(GlobalEvents.BusinessConfigDataLocalInit, OnConfigDataGot);
        EventDispatcher.AddEventListener(GlobalEvents.BusinessConfigDataRequestSuccess, OnConfigDataGot);
        EventDispatcher.AddEventListener(GlobalEvents.BusinessConfigDataRequestFail, OnConfigDataGot);
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChanged;
        BusinessData.PlayerTagChangedEvent += OnPlayerTagChanged;
    }

    public void Init()
    {
        if (isInit)
            return;

        isInit = true;

        BetaLog.Log.Info("AD manager do init");
        // The user tag is set before the removal check, so it reaches the SDK even when ads are
        // then disabled.
        IronSourceAgent.SetUserTag(AppFacade.Instance.GetDataManager().BusinessData.PlayerTag);
        if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
        {
            IronSourceAgent.DisableAD(true);
            // Returning here skips SDK init and the availability read, so rewardVideoAvailable
            // keeps its default of false.
            return;
        }
        IronSourceAgent.InitAdlib();
        IronSourceAgent.InitRewardVideo();
        // Seeds the flag from the SDK. From then on OnRewardedVideoAvailabilityChanged keeps it
        // current.
        rewardVideoAvailable = IronSourceAgent.GetRewardedVideoAvailabilityState();
    }

    void OnDestroy()
    {
        // Unsubscribes every handler added in Start, so the static dispatchers do not call into a
        // destroyed component.
        EventDispatcher.RemoveEventListener<IapItem>(GlobalEvents.PurchaseSuccessful, OnPurchaseSucceed);
        EventDispatcher.RemoveEventListener(GlobalEvents.BusinessConfigDataLocalInit, OnConfigDataGot);
        EventDispatcher.RemoveEventListener(GlobalEvents.BusinessConfigDataRequestSuccess, OnConfigDataGot);
        EventDispatcher.RemoveEventListener(GlobalEvents.BusinessConfigDataRequestFail, OnConfigDataGot);
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= OnRewardedVideoAvailabilityChanged;
        BusinessData.PlayerTagChangedEvent -= OnPlayerTagChanged;
    }

    private UserConfigADs ADsConfig
    {
        get
        {
            // Read fresh on every access, so a newly received config takes effect at once. It can
            // be null before any config exists, which OnConfigDataGot checks for.
            return AppFacade.Instance.GetDataManager().BusinessData.ConfigData.ADsConfig;
        }
    }

    private void OnRewardedVideoAvailabilityChanged(bool isAvailable)
    {
        rewardVideoAvailable = isAvailable;
        // Rebroadcasts the SDK change through the app's own dispatcher for other listeners.
        EventDispatcher.TriggerEvent(GlobalEvents.RewardVideoAvailabilityChanged, isAvailable);
    }

    private void OnPurchaseSucceed(IapItem item)
    {
        // Runs after any successful purchase; the item is not inspected, only the player's
        // IsRemoveAd flag as it stands then.
        if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
        {
            IronSourceAgent.DisableAD(true);
        }
    }

    private void OnConfigDataGot()
    {
        // With no config yet there are no limits or cycle length to apply, so nothing is pushed or
        // reset.
        if (ADsConfig == null)
            return;

        IronSourceAgent.SetInterstitialConfig(ADsConfig.InterstitialCompleteWaitTime, ADsConfig.InterstitialMaxCount);
        ResetRewardVideoTimes();
    }

    private void OnPlayerTagChanged(string playTag)
    {
        IronSourceAgent.SetUserTag(playTag);
        IronSourceAgent.SetInterstitialConfig(ADsConfig.InterstitialCompleteWaitTime, ADsConfig.InterstitialMaxCount);
        this.ResetRewardVideoTimes();
    }

    /// <summary>
    /// Resets the rewarded-video counter once a full cycle has passed since the last reset.
    /// Example: VideoCycleHours 24, last reset 25 hours ago gives 25 &gt;= 24, so the count becomes
    /// 0 and the timestamp becomes now; 10 hours ago changes nothing. The window restarts at the
    /// moment of reset, not at a fixed clock time. Exceptions, such as a null config, are logged
    /// and swallowed so callers carry on.
    /// </summary>
    private void ResetRewardVideoTimes()
    {
        //每天广告观看次数刷新时间戳
        try
        {
            var delta = DateTime.Now - AppFacade.Instance.GetDataManager().PlayerData.ResetVideoTime;
            //清零每日视频广告放映次数，及下一个时间戳
            if (delta.TotalHours >= ADsConfig.VideoCycleHours)
            {
                AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes = 0;
                AppFacade.Instance.GetDataManager().PlayerData.ResetVideoTime = DateTime.Now;
            }
        }
        catch (Exception e)
        {
            BetaLog.Log.Exception(e);
        }
    }

    public void SetGameLevel(int level)
    {
        IronSourceAgent.SetGameLevel(level);
    }

    public void DisableAD()
    {
        IronSourceAgent.DisableAD(true);
    }

    //插屏视频接口 ----------------------------------------------------------
    public void ShowInterstitial()
    {
        // A call with no argument uses the "complete" location, which changes the level rule
        // below.
        ShowInterstitial("complete");
    }
    public void ShowInterstitial(string location)
    {
        if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
        {
            BetaLog.Log.Info("ShowInterstitial - ad removed");
            return;
        }

        // For "complete" the level counts as one less than the current unlock level. Example:
        // CurrentAbsUnlockLevel 10 gives level 9 for "complete" and 10 for any other location.
        var level = location == "complete" ? AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel - 1 : AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        // Blocks only when both gates fail, so either reaching InterstitialBeginLevel or opening
        // the shop InterstitialShopOpenTimes times is enough. Example: level 9 against begin level
        // 10 still shows if OpenShopTimes has reached the threshold.
        if (level < ADsConfig.InterstitialBeginLevel && AppFacade.Instance.GetDataManager().PlayerData.OpenShopTimes < ADsConfig.InterstitialShopOpenTimes)
        {
            BetaLog.Log.Info("ShowInterstitial - not reach condition");
            return;
        }
        StartCoroutine(ShowInterstitialCor(location));
    }

    IEnumerator ShowInterstitialCor(string location)
    {
        // The SDK show call is delayed half a second after the request.
        yield return new WaitForSeconds(0.5f);
        IronSourceAgent.ShowInterstitial(location);
    }

    /// <summary>
    /// Skips the level and shop-open gates and the delay, but still respects ad removal.
    /// </summary>
    public void ShowInterstitialIgnoreCondition(string location)
    {
        if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
        {
            BetaLog.Log.Info("ShowInterstitialIgnoreCondition - ad removed");
            return;
        }

        IronSourceAgent.ShowInterstitial(location);
    }

    public void LoadInterstitial(string location)
    {
        IronSourceAgent.loadInterstitial(location);
    }

    public bool IsInterstitialReady(string location)
    {
        return IronSourceAgent.IsInterstitialReady(location);
    }



    //激励视频接口 ----------------------------------------------------------
    public bool NormalVideoIsAvailable()
    {
        // Base check shared by every rewarded placement. It checks network first, then whether a
        // video is cached, and only then resets the daily counter.
        if (!IronSourceAgent.GetNetReachAble())
        {
            BetaLog.Log.Info("reward video invalid - no net");
            return false;
        }
        if (!IronSourceAgent.RewardedVideoIsReady())
        {
            BetaLog.Log.Info("reward video invalid - ad not cached");
            //load激励视频
            LoadRewardVideo();
            return false;
        }
        // Resetting here means the VideoShowTimes cap checks callers do next see a counter already
        // refreshed for a new cycle.
        ResetRewardVideoTimes();
        return true;
    }

    /// <summary>
    /// Gate order: base check, placement shown flag, shared cap, placement begin level, then
    /// cooldown. VideoShowTimes is one counter for all placements. Example: VideoMaxCount 5 with 5
    /// videos watched anywhere blocks the shop video.
    /// </summary>
    public bool ShopVideoIsAvailable()
    {
        if (!NormalVideoIsAvailable()) return false;
        if (!ADsConfig.ShopRewardVideoConfig.IsShown) return false;
        if (AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes >= ADsConfig.VideoMaxCount)
        {
            BetaLog.Log.Info("reward video invalid - reach max count " + AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes + "/" + ADsConfig.VideoMaxCount);
            return false;
        }
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < ADsConfig.ShopRewardVideoConfig.BeginLevel)
        {
            BetaLog.Log.Info("reward video invalid - not reach level " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel + "/" + ADsConfig.ShopRewardVideoConfig.BeginLevel);
            return false;
        }
        // True while a listener for this placement is still registered with the callback class;
        // the log treats that as cooldown.
        if (IronSourceRewardVideoCallback.IsExitEvent(REWARD_SHOP))
        {
            BetaLog.Log.Info("reward video invalid - in cd");
            return false;
        }

        BetaLog.Log.Info("shop reward video available");
        return true;
    }

    /// <summary>
    /// Same gate sequence as the shop check, using the lack-coin config and key.
    /// </summary>
    public bool LackCoinVideoIsAvailable()
    {
        if (!NormalVideoIsAvailable()) return false;
        if (!ADsConfig.LackCoinRewardVideoConfig.IsShown) return false;
        if (AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes >= ADsConfig.VideoMaxCount)
        {
            BetaLog.Log.Info("reward video invalid - reach max count " + AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes + "/" + ADsConfig.VideoMaxCount);
            return false;
        }
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < ADsConfig.LackCoinRewardVideoConfig.BeginLevel)
        {
            BetaLog.Log.Info("reward video invalid - not reach level " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel + "/" + ADsConfig.LackCoinRewardVideoConfig.BeginLevel);
            return false;
        }
        if (IronSourceRewardVideoCallback.IsExitEvent(REWARD_LACKCOIN))
        {
            BetaLog.Log.Info("reward video invalid - in cd");
            return false;
        }

        BetaLog.Log.Info("lackcoin reward video available");
        return true;
    }

    //bonus word显示广告
    public bool BonusWordVideoIsAvailable()
    {
        // Same gate sequence as the shop check, using the bonus-word config and key.
        if (!NormalVideoIsAvailable()) return false;
        if (!ADsConfig.BonusWordRewardVideoConfig.IsShown) return false;
        if (AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes >= ADsConfig.VideoMaxCount)
        {
            BetaLog.Log.Info("reward video invalid - reach max count " + AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes + "/" + ADsConfig.VideoMaxCount);
            return false;
        }
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < ADsConfig.BonusWordRewardVideoConfig.BeginLevel)
        {
            BetaLog.Log.Info("reward video invalid - not reach level " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel + "/" + ADsConfig.BonusWordRewardVideoConfig.BeginLevel);
            return false;
        }
        if (IronSourceRewardVideoCallback.IsExitEvent(REWARD_BONUSWORD))
        {
            BetaLog.Log.Info("reward video invalid - in cd");
            return false;
        }

        BetaLog.Log.Info("shop reward video available");
        return true;
    }

    public bool SubWorldVideoIsAvailable()
    {
        // Same gate sequence as the shop check, using the subworld config and key.
        if (!NormalVideoIsAvailable()) return false;
        if (!ADsConfig.SubworldRewardVideoConfig.IsShown) return false;
        if (AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes >= ADsConfig.VideoMaxCount)
        {
            BetaLog.Log.Info("reward video invalid - reach max count " + AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes + "/" + ADsConfig.VideoMaxCount);
            return false;
        }
        if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < ADsConfig.SubworldRewardVideoConfig.BeginLevel)
        {
            BetaLog.Log.Info("reward video invalid - not reach level " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel + "/" + ADsConfig.SubworldRewardVideoConfig.BeginLevel);
            return false;
        }
        if (IronSourceRewardVideoCallback.IsExitEvent(REWARD_SUBWORLD))
        {
            BetaLog.Log.Info("reward video invalid - in cd");
            return false;
        }

        BetaLog.Log.Info("shop reward video available");
        return true;
    }

    /// <summary>
    /// 视频播放检查
    /// </summary>
    /// <returns></returns>
    public bool GameVideoIsAvailable_IgnoreCD()
    {
        // Matches GameVideoIsAvailable without the cooldown check. Removal and the shown flag are
        // tested before NormalVideoIsAvailable, so a disabled placement triggers no load or
        // counter reset. Any exception, such as a null config, gives false.
        try
        {
            if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
            {
                BetaLog.Log.Info("reward video invalid - ad removed");
                return false;
            }
            if (!ADsConfig.GamePlayRewardVideoConfig.IsShown)
            {
                BetaLog.Log.Info("reward video invalid - game video close");
                return false;
            }
            if (!NormalVideoIsAvailable()) return false;

            if (AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes >= ADsConfig.VideoMaxCount)
            {
                BetaLog.Log.Info("reward video invalid - reach max count " + AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes + "/" + ADsConfig.VideoMaxCount);
                return false;
            }
            if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < ADsConfig.GamePlayRewardVideoConfig.BeginLevel)
            {
                BetaLog.Log.Info("reward video invalid - not reach level " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel + "/" + ADsConfig.GamePlayRewardVideoConfig.BeginLevel);
                return false;
            }
        }
        catch (Exception e)
        {
            BetaLog.Log.Info("G_异常无广告" + e.StackTrace);
            return false;
        }

        BetaLog.Log.Info("game reward video available");
        return true;
    }


    /// <summary>
    /// 视频播放检查
    /// </summary>
    /// <returns></returns>
    public bool GameVideoIsAvailable()
    {
        // Same checks as the IgnoreCD variant, plus the REWARD_GAME cooldown at the end.
        // Exceptions are logged and give false.
        try
        {
            if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
            {
                BetaLog.Log.Info("reward video invalid - ad removed");
                return false;
            }
            if (!ADsConfig.GamePlayRewardVideoConfig.IsShown)
            {
                BetaLog.Log.Info("reward video invalid - game video close");
                return false;
            }
            if (!NormalVideoIsAvailable()) return false;

            if (AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes >= ADsConfig.VideoMaxCount)
            {
                BetaLog.Log.Info("reward video invalid - reach max count " + AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes + "/" + ADsConfig.VideoMaxCount);
                return false;
            }
            if (AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel < ADsConfig.GamePlayRewardVideoConfig.BeginLevel)
            {
                BetaLog.Log.Info("reward video invalid - not reach level " + AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel + "/" + ADsConfig.GamePlayRewardVideoConfig.BeginLevel);
                return false;
            }
            //还在播放冷却时间
            if (IronSourceRewardVideoCallback.IsExitEvent(REWARD_GAME))
            {
                BetaLog.Log.Info("reward video invalid - in cd");
                return false;
            }
        }
        catch (Exception e)
        {
            BetaLog.Log.Info("G_异常无广告" + e.StackTrace);
            return false;
        }

        BetaLog.Log.Info("game reward video available");
        return true;
    }

    public bool ShowShopRewardVideo()
    {
        // The click is reported before the availability check, so attempts with no network or no
        // cached video are still counted.
        ReportDataManager.RewardVideoButtonClick();
        if (!NormalVideoIsAvailable()) return false;
        // Only the base check gates the show call here; the placement's shown flag, level, cap and
        // cooldown are left to the *VideoIsAvailable methods.
        ShowRewardVideo(REWARD_SHOP, OnRewardVideoRewarded, ADsConfig.ShopRewardVideoConfig.VideoWaitTime);
        return true;
    }

    public bool ShowGameRewardVideo()
    {
        ReportDataManager.GameRewardVideoButtonClick();
        if (!NormalVideoIsAvailable()) return false;
        ShowRewardVideo(REWARD_GAME, OnRewardVideoRewarded, ADsConfig.GamePlayRewardVideoConfig.VideoWaitTime);
        return true;
    }

    public bool ShowLackCoinRewardVideo()
    {
        ReportDataManager.LackCoinRewardVideoButtonClick();
        if (!NormalVideoIsAvailable()) return false;
        // LackCoinsClose is set to 0 each time this video is started, before it is shown.
        AppFacade.Instance.GetDataManager().PlayerData.LackCoinsClose = 0;
        ShowRewardVideo(REWARD_LACKCOIN, OnRewardVideoRewarded, ADsConfig.LackCoinRewardVideoConfig.VideoWaitTime);
        return true;
    }

    public bool ShowBonusWordRewardVideo()
    {
        ReportDataManager.BonusWordRewardVideoButtonClick();
        if (!NormalVideoIsAvailable()) return false;
        ShowRewardVideo(REWARD_BONUSWORD, OnRewardVideoRewarded, ADsConfig.BonusWordRewardVideoConfig.VideoWaitTime);
        return true;
    }

    public bool ShowSubworldRewardVideo()
    {
        ReportDataManager.SubWorldRewardVideoButtonClick();
        if (!NormalVideoIsAvailable()) return false;
        ShowRewardVideo(REWARD_SUBWORLD, OnRewardVideoRewarded, ADsConfig.SubworldRewardVideoConfig.VideoWaitTime);
        return true;
    }

    //广告
    public void ShowRewardVideo(string eventName, System.Action<string> onRewarded, int waitTime)
    {
        // The listener is registered before showing, so OnRewardVideoRewarded is in place when the
        // reward arrives. waitTime comes from the placement's VideoWaitTime.
        IronSourceRewardVideoCallback.StartListening(eventName, onRewarded, waitTime);
        IronSourceAgent.ShowRewardBasedVideo();
        ReportDataManager.AllRewardedVideoDisplay(eventName);
    }

    //广告
    public void ShowRewardVideo()
    {
        // Shows without registering a listener, so no reward dialog or counter increment follows
        // from this call.
        IronSourceAgent.ShowRewardBasedVideo();
    }

    //load激励视频
    public void LoadRewardVideo()
    {
        IronSourceAgent.loadRewardedVideo();
    }

    void OnRewardVideoRewarded(string eventName)
    {
        // Defaults apply when eventName is null or matches no branch. Example: REWARD_WHEEL has no
        // branch, so the player gets the Gift dialog with 25 coins.
        bool needHint = false;
        int coinReward = 25;
        if (eventName != null)
        {
            if (eventName.Equals(REWARD_GAME))
            {
                needHint = ADsConfig.GamePlayRewardVideoConfig.RewardHint;
                coinReward = ADsConfig.GamePlayRewardVideoConfig.RewardCoin;
                ReportDataManager.GameRewardVideoComplete();
            }
            else if (eventName.Equals(REWARD_SHOP))
            {
                needHint = ADsConfig.ShopRewardVideoConfig.RewardHint;
                coinReward = ADsConfig.ShopRewardVideoConfig.RewardCoin;
                ReportDataManager.RewardVideoPlaySuccess();
            }
            else if (eventName.Equals(REWARD_LACKCOIN))
            {
                needHint = ADsConfig.LackCoinRewardVideoConfig.RewardHint;
                coinReward = ADsConfig.LackCoinRewardVideoConfig.RewardCoin;
                ReportDataManager.LackCoinRewardVideoComplete();
            }
            else if (eventName.Equals(REWARD_SUBWORLD))
            {
                needHint = ADsConfig.SubworldRewardVideoConfig.RewardHint;
                coinReward = ADsConfig.SubworldRewardVideoConfig.RewardCoin;
                ReportDataManager.SubWorldRewardVideoComplete();
            }
            else if (eventName.Equals(REWARD_BONUSWORD))
            {
                needHint = ADsConfig.BonusWordRewardVideoConfig.RewardHint;
                coinReward = ADsConfig.BonusWordRewardVideoConfig.RewardCoin;
                ReportDataManager.BonusWordRewardVideoComplete();
            }
        }
        // The reward UI and counting are deferred to a coroutine, while the completion report goes
        // out at once.
        StartCoroutine(RewardedVideoCoroutine(needHint, coinReward, eventName));
        ReportDataManager.AllRewardedVideoComplete(eventName);
    }

    IEnumerator RewardedVideoCoroutine(bool isHintReward, int rewardCoin, string eventName)
    {
        // A 0.1 second delay runs before music resumes and the dialog opens. Music resumes only if
        // the player has it enabled.
        yield return new WaitForSeconds(0.1f);
        if (Music.instance.IsEnabled())
        {
            Music.instance.UnPauseMusic();
        }
        // Dialog choice in priority order: the hint dialog if the config grants a hint, else the
        // win-video dialog for subworld, else the Gift dialog with the coin amount.
        if (isHintReward)
        {
            DialogController.instance.ShowDialog(DialogType.HintRewardDialog, DialogShow.REPLACE_CURRENT);
        }
        else if (eventName == REWARD_SUBWORLD)
        {
            DialogController.instance.ShowDialog(DialogType.WinVideoRewardDialog, DialogShow.REPLACE_CURRENT);
        }
        else
        {
            DialogController.instance.ShowDialog(DialogType.Gift, DialogShow.REPLACE_CURRENT, new DialogData(rewardCoin));
        }
        //更改视频播放次数
        //刷新广告计数
        int maxCount = ADsConfig.VideoMaxCount;
        // Pre-increments, then compares. Example: VideoMaxCount 5, VideoShowTimes 4 becomes 5, and
        // 5 <= 5 fires RewardVideoRunOutOf. Any further increment past the cap fires it again.
        if (maxCount <= ++AppFacade.Instance.GetDataManager().PlayerData.VideoShowTimes)
        {
            EventDispatcher.TriggerEvent(GlobalEvents.RewardVideoRunOutOf);
        }

        PlayerInfoUtils.Setad_video_completed();
    }

    //Banner广告处理
    public bool IsBannerAvailable()
    {
        // Banner gating checks only removal and BannerBeginLevel; there is no network or cache
        // check.
        if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
        {
            BetaLog.Log.Info("banner invalid - ad removed");
            return false;
        }
        var currentAbsUnlockLevel = AppFacade.Instance.GetDataManager().LevelData.CurrentAbsUnlockLevel;
        if (currentAbsUnlockLevel < ADsConfig.BannerBeginLevel)
        {
            BetaLog.Log.Info("banner invalid - not reach level " + currentAbsUnlockLevel + "/" + ADsConfig.BannerBeginLevel);
            return false;
        }
        return true;
    }

    //Banner广告处理
    public void ShowBanner()
    {
        if (AppFacade.Instance.GetDataManager().PlayerData.IsRemoveAd)
        {
            BetaLog.Log.Info("ShowBanner - ad removed");
            return;
        }

        // The level gate is in IsBannerAvailable, not here; this method checks only removal.
        IronSourceAgent.ShowBanner();
    }

    public void HideBanner()
    {
        IronSourceAgent.HideBanner();
    }

    public int GetBannerHeight()
    {
        return IronSourceAgent.GetBannerHeight();
    }

    //推送有关

    //获得当前应用的push状态
    public int GetPushState()
    {
        // Returns the SDK's notification state as an int, unchanged.
        return IronSourceAgent.GetNotificationState();
    }

    //请求显示系统推送弹窗
    public void RequestPushAuthentication()
    {
        IronSourceAgent.RequestPushAuthentication();
    }

    //跳转应用系统推送设置界面
    public void GoToPushSetting()
    {
        IronSourceAgent.GoToPushSetting();
    }
}
