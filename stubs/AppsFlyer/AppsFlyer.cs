// Stand-in for the AppsFlyer attribution SDK. The service is not rebuilt: each call is logged and
// kept, in order, in Calls (stand-in only), which EngineLoop.Reset clears.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static readonly List<string> Calls = new List<string>();

    static AppsFlyer()
    {
        EngineLoop.Resetting += Calls.Clear;
    }

    public static void setAppsFlyerKey(string key) => Record("setAppsFlyerKey " + key);

    public static void setAppID(string appId) => Record("setAppID " + appId);

    public static void setIsDebug(bool isDebug) => Record("setIsDebug " + isDebug);

    public static void createValidateInAppListener(string objectName, string success, string failure) =>
        Record("createValidateInAppListener " + objectName + " " + success + " " + failure);

    public static void loadConversionData(string objectName, string received, string failed) =>
        Record("loadConversionData " + objectName + " " + received + " " + failed);

    public static void trackAppLaunch() => Record("trackAppLaunch");

    static void Record(string call)
    {
        Calls.Add(call);
        Debug.Log("AppsFlyer: " + call);
    }
}
