// Stand-in for the game's bridge to the native ad SDK (IronSourceAgent, IronSourceEvents,
// IronSourceForAndroid, IronSourceRewardVideoCallback) and the device queries it also answers. Not
// the real SDK: no rewarded video or interstitial is ever ready, unless a test's own call makes a
// video ready (UnityStandIn.AdsStandIn); the game showing it then reports it watched on a later
// frame. Banner, interstitial and push calls do nothing.
using System;
using System.Collections.Generic;
using StandInSupport;
using UnityEngine;
using UnityStandIn;

/// <summary>The events the native ad SDK raises.</summary>
public static class IronSourceEvents
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    /// <summary>The app's screen came back to the front; the stand-in never raises it.</summary>
    public static event Action onScreenOpenEvent;

    internal static void RaiseAvailability(bool available)
    {
        Action<bool> handlers = onRewardedVideoAvailabilityChangedEvent;
        if (handlers != null)
        {
            handlers(available);
        }
    }
}

/// <summary>
/// Who gets the next rewarded video's reward, and each placement's cool-down: StartListening
/// names a placement, its reward callback and the seconds (game time) the placement then waits;
/// IsExitEvent is true for a placement still waiting.
/// </summary>
public static class IronSourceRewardVideoCallback
{
    static string waitingPlacement;
    static Action<string> waitingReward;
    static readonly Dictionary<string, float> coolDownUntil = new Dictionary<string, float>();

    public static void StartListening(string eventName, Action<string> onRewarded, int waitTime)
    {
        waitingPlacement = eventName;
        waitingReward = onRewarded;
        coolDownUntil[eventName] = Time.realtimeSinceStartup + Math.Max(0, waitTime);
    }

    public static void StartListening(string eventName, Action onRewarded, int waitTime)
    {
        StartListening(eventName, onRewarded == null ? (Action<string>)null : name => onRewarded(), waitTime);
    }

    /// <summary>True while the placement's cool-down since its last StartListening runs.</summary>
    public static bool IsExitEvent(string eventName)
    {
        float until;
        if (eventName == null || !coolDownUntil.TryGetValue(eventName, out until))
        {
            return false;
        }
        if (Time.realtimeSinceStartup >= until)
        {
            coolDownUntil.Remove(eventName);
            return false;
        }
        return true;
    }

    /// <summary>A video was watched to the end: the placement listening gets its reward, once.</summary>
    internal static void Rewarded()
    {
        string placement = waitingPlacement;
        Action<string> reward = waitingReward;
        waitingPlacement = null;
        waitingReward = null;
        if (reward != null)
        {
            reward(placement);
        }
    }
}

public static class IronSourceAgent
{
    // ---- rewarded video ----

    public static void InitRewardVideo()
    {
    }

    public static bool GetRewardedVideoAvailabilityState()
    {
        return AdsStandIn.VideoReady;
    }

    public static bool RewardedVideoIsReady()
    {
        return AdsStandIn.VideoReady;
    }

    public static void loadRewardedVideo()
    {
    }

    /// <summary>
    /// Shows the ready video: it is used up (availability goes false) and, on a later frame,
    /// watched to the end. With none ready nothing plays.
    /// </summary>
    public static void ShowRewardBasedVideo()
    {
        if (!AdsStandIn.VideoReady)
        {
            return;
        }
        AdsStandIn.UseVideo();
        IronSourceEvents.RaiseAvailability(false);
        StandInDispatcher.NextFrame("rewarded video watched", IronSourceRewardVideoCallback.Rewarded);
    }

    // ---- interstitials and banners ----

    public static void InitAdlib()
    {
    }

    public static void InitInterstitial()
    {
    }

    public static void SetInterstitialConfig(double completeWaitTime, double maxCount)
    {
    }

    public static void loadInterstitial(string location)
    {
    }

    public static bool IsInterstitialReady(string location)
    {
        return false;
    }

    /// <summary>No interstitial is ever ready, so none shows.</summary>
    public static void ShowInterstitial(string location)
    {
    }

    public static void ShowBanner()
    {
    }

    public static void HideBanner()
    {
    }

    public static int GetBannerHeight()
    {
        return 0;
    }

    public static void DisableAD(bool disable)
    {
    }

    public static void SetUserTag(string tag)
    {
    }

    public static void SetGameLevel(int level)
    {
    }

    // ---- push notifications ----

    /// <summary>
    /// The app's notification permission as the game reads it: 0 turned off, 1 allowed, 2 not yet
    /// asked. Here always 1.
    /// </summary>
    public static int GetNotificationState()
    {
        return 1;
    }

    public static void RequestPushAuthentication()
    {
    }

    public static void RemovePushAuthentication()
    {
    }

    public static void GoToPushSetting()
    {
    }

    /// <summary>Which notification launched the app (0: none, unless a test sets AdsStandIn.NotificationBackId).</summary>
    public static int GetNotificationBackId()
    {
        return AdsStandIn.NotificationBackId;
    }

    // ---- device ----

    public static string GetBuildId()
    {
        return "1";
    }

    public static string GetVersionId()
    {
        return AdsStandIn.VersionId;
    }

    /// <summary>The device's advertising id: its own, one for each device (save folder).</summary>
    public static string GetIDFA()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static string GetImeiData()
    {
        return "000000000000000";
    }

    public static bool GetNetReachAble()
    {
        return true;
    }

    /// <summary>The device's spelling check of a word: there is no dictionary here, so false.</summary>
    public static bool WordCheck(string word)
    {
        return false;
    }
}

public static class IronSourceForAndroid
{
    public static string GetAndroidId()
    {
        return "0000000000000000";
    }
}
