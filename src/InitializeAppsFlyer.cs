using UnityEngine;

public class InitializeAppsFlyer : MonoBehaviour
{
    /// <summary>
    /// Callbacks are registered before trackAppLaunch so launch responses reach
    /// AppsFlyerTrackerCallbacks; they are matched by object and method name, so renaming breaks
    /// them.
    /// </summary>
    void Start()
    {
        // Insert your AppsFlyer Dev Key & App ID
        AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID ("YOUR_APP_ID");
        AppsFlyer.setIsDebug (true);

        // For OS 6.0 and above
        // Add this property for validating in-App Purchase Receipts
        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");

        // For OS 6.0 and above
        // Used to recieve Deep Linking and Conversion (i.e. Install Data)
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");

        // Start AppsFlyer
        AppsFlyer.trackAppLaunch();
    }
}
