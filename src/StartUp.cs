/*
 * On Start, initializes the AppsFlyer SDK with a dev key and app ID, requests conversion data,
 * registers the in-app billing validation callbacks and sets the GCM project number.
 */
using UnityEngine;

public class StartUp : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.loadConversionData("StartUp");
        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");
        AppsFlyer.setGCMProjectNumber("YOUR_GCM_PROJECT_NUMBER");
    }
    void Update() {
    }

    public void Purchase()
    {
    }
}
