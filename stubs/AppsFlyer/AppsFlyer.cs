// Stand-in for the AppsFlyer attribution plugin (AppsFlyer, AppsFlyerTrackerCallbacks). Not the
// real SDK and no network: calls are printed; the conversion-data callbacks never fire.
using System;
using StandInSupport;
using UnityEngine;

public static class AppsFlyer
{
    public static void init(string devKey)
    {
        StandInLog.Print("AppsFlyer", "init " + devKey);
    }

    public static void setAppID(string appleAppId)
    {
        StandInLog.Print("AppsFlyer", "setAppID " + appleAppId);
    }

    public static void setIsDebug(bool isDebug)
    {
        StandInLog.Print("AppsFlyer", "setIsDebug " + isDebug);
    }

    public static void setIsSandbox(bool isSandbox)
    {
        StandInLog.Print("AppsFlyer", "setIsSandbox " + isSandbox);
    }

    public static void setImeiData(string imei)
    {
        StandInLog.Print("AppsFlyer", "setImeiData " + imei);
    }

    public static void setAndroidIdData(string androidId)
    {
        StandInLog.Print("AppsFlyer", "setAndroidIdData " + androidId);
    }

    public static void setGCMProjectNumber(string projectNumber)
    {
        StandInLog.Print("AppsFlyer", "setGCMProjectNumber " + projectNumber);
    }

    /// <summary>Asks for the install's attribution, to be sent to the named callback object.</summary>
    public static void loadConversionData(string callbackObject)
    {
        StandInLog.Print("AppsFlyer", "loadConversionData " + callbackObject);
    }

    public static void createValidateInAppListener(string callbackObject, string validateMethod, string failureMethod)
    {
        StandInLog.Print("AppsFlyer", "createValidateInAppListener " + callbackObject + " " + validateMethod + " " + failureMethod);
    }
}

/// <summary>The object AppsFlyer reports back to; its events carry the conversion data as JSON.</summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public static event Action<string> ReceiveConversionDataEvent;
    public static event Action<string> ReceiveConversionEventError;
}
