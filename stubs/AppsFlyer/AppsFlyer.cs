// Stand-in for the AppsFlyer attribution plugin (AppsFlyer, AppsFlyerTrackerCallbacks). Not the
// real SDK and no network: calls are recorded and printed; the conversion-data callbacks never
// fire by themselves, only when a test delivers data (UnityStandIn.AppsFlyerStandIn).
using System;
using UnityEngine;
using UnityStandIn;

public static class AppsFlyer
{
    public static void init(string devKey)
    {
        AppsFlyerStandIn.Record("init " + devKey);
    }

    public static void setAppID(string appleAppId)
    {
        AppsFlyerStandIn.Record("setAppID " + appleAppId);
    }

    public static void setIsDebug(bool isDebug)
    {
        AppsFlyerStandIn.Record("setIsDebug " + isDebug);
    }

    public static void setIsSandbox(bool isSandbox)
    {
        AppsFlyerStandIn.Record("setIsSandbox " + isSandbox);
    }

    public static void setImeiData(string imei)
    {
        AppsFlyerStandIn.Record("setImeiData " + imei);
    }

    public static void setAndroidIdData(string androidId)
    {
        AppsFlyerStandIn.Record("setAndroidIdData " + androidId);
    }

    public static void setGCMProjectNumber(string projectNumber)
    {
        AppsFlyerStandIn.Record("setGCMProjectNumber " + projectNumber);
    }

    /// <summary>Asks for the install's attribution, to be sent to the named callback object.</summary>
    public static void loadConversionData(string callbackObject)
    {
        AppsFlyerStandIn.Record("loadConversionData " + callbackObject);
    }

    public static void createValidateInAppListener(string callbackObject, string validateMethod, string failureMethod)
    {
        AppsFlyerStandIn.Record("createValidateInAppListener " + callbackObject + " " + validateMethod + " " + failureMethod);
    }
}

/// <summary>The object AppsFlyer reports back to; its events carry the conversion data as JSON.</summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    public static event Action<string> ReceiveConversionDataEvent;
    public static event Action<string> ReceiveConversionEventError;

    internal static void RaiseConversionData(string json)
    {
        Action<string> handlers = ReceiveConversionDataEvent;
        if (handlers != null)
        {
            handlers(json);
        }
    }

    internal static void RaiseConversionError(string error)
    {
        Action<string> handlers = ReceiveConversionEventError;
        if (handlers != null)
        {
            handlers(error);
        }
    }
}
