/*
 * Sends gameplay analytics to Google Analytics through the assigned GoogleAnalyticsV4 component
 * and, on Android, sets up AppsFlyer launch and in-app purchase tracking. Two independent timers
 * advance in Update while their flags are set. The per-game timer is reset by StartGameTimer and
 * reported when the player revives. The total timer is reset by StartTotalGameTimer and reported
 * by StopTotalGameTimer. Every report goes through SendEvent or SendView, which log the hit and
 * then dispatch it, and static wrappers let callers with no reference reach the shared instance.
 */
using UnityEngine;
using DoozyUI;

public class AnalyticsClass : Singleton<AnalyticsClass> {

    public GoogleAnalyticsV4 gaObject;

    public float gameTimer;
    public float totalGameTimer;
    bool isTimingGame = false;
    bool isTimingTotalGame = false;

    void Start () {

        if(Application.platform == RuntimePlatform.Android	)
        {
            AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
            AppsFlyer.setAppID("YOUR_APP_ID");
            AppsFlyer.setIsDebug(true);
            AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");

            AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");

            AppsFlyer.trackAppLaunch();
        }

        // This runs after the Android-only setup on every platform, so gaObject must be assigned
        // in the Inspector.
        gaObject.StartSession ();
    }

    /// <summary>
    /// Time.deltaTime is scaled time, so both timers stop advancing while Time.timeScale is 0.
    /// </summary>
    void Update () {
        if(isTimingGame) {
            gameTimer += Time.deltaTime;
        }
        
        if(isTimingTotalGame) {
            totalGameTimer += Time.deltaTime;
        }
    }

    public void Init () {

    }

    public void SendEvent (string category, string action, string label) {
		SendEvent (category, action, label, 1L);
		gaObject.DispatchHits ();
    }

	public void SendEvent (string category, string action, string label, long value) {
		gaObject.LogEvent (category, action, label, value);
		gaObject.DispatchHits ();
	}

    public void SendView (string screen) {
        gaObject.LogScreen (screen);
        gaObject.DispatchHits ();
    }

    void OnApplicationQuit () {
        // Time.time is the number of seconds since the app started, rounded to whole seconds:
        // 125.6 is sent as 126.
        SendEvent ("Gameplay", "Gameplay", "Game length per session", Mathf.RoundToInt (Time.time));
    }

    public void StartTotalGameTimer () {
        isTimingTotalGame = true;

        totalGameTimer = 0f;
    }

    public static void TrackTotalGameTimerStatic() {
        Singleton<AnalyticsClass>.Instance.StopTotalGameTimer();
    }

    public void StopTotalGameTimer () {
        isTimingTotalGame = false;

        SendEvent ("Gameplay", "Gameplay", "Total gameplay time", Mathf.RoundToInt (Singleton<AnalyticsClass>.Instance.totalGameTimer));
    }

    public void StartGameTimer () {
        isTimingGame = true;

        gameTimer = 0f;
    }

    public void StopGameTimer () {
        isTimingGame = false;
    }

    public static void TrackPlayerReviveStatic() {
        Singleton<AnalyticsClass>.Instance.TrackPlayerRevive();
    }

    /// <summary>
    /// Reports the current game length, then resets the game timer to zero and keeps it running, so
    /// the next report covers only the time since this revive.
    /// </summary>
    public void TrackPlayerRevive() {
        SendEvent ("Gameplay", "Gameplay", "Game length when user died and used continue", Mathf.RoundToInt (Singleton<AnalyticsClass>.Instance.gameTimer));
        StartGameTimer();
    }
}
