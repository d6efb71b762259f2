/*
 * Exercises score keeping, goals, Google Play Games services and analytics against the shared test
 * scene. The scene's PlayGamesPlatform and analytics objects record reported achievements, posted
 * scores, shown UIs and sent hits for the assertions. AddServices builds the services object with
 * its AchievementsTracker on one GameObject, so both start together on activation. Helpers turn
 * the recordings into countable strings and capture console output, and tests advance time with
 * EngineLoop so start-up sign-in and goal loading can run.
 */
using System.Linq;
using DarkTonic.CoreGameKit;
using DoozyUI;
using GooglePlayGames;
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;
using Xunit;

public class ProgressTests : SceneTest
{
    /// <summary>
    /// Both set by AddServices; null until a test calls it.
    /// </summary>
    PlayServicesClass services;
    AchievementsTracker achievements;

    /// <summary>The play services object of the menus: sign-in texts, sign-out button and the goals.</summary>
    void AddServices(params Goals[] goals)
    {
        GameObject go = GameScene.Make("PlayServices");
        services = go.AddComponent<PlayServicesClass>();
        services.signInButtonText = GameScene.Child<TextMeshProUGUI>(go, "SignInText");
        services.authStatus = GameScene.Child<TextMeshProUGUI>(go, "AuthStatus");
        // The sign-out button's active state follows whether the user is signed in.
        services.signoutButton = GameScene.Make("SignOutButton", go);
        achievements = go.AddComponent<AchievementsTracker>();
        // Goals are assigned before activation, so the tracker has them when it starts and loads
        // their values.
        achievements.allGoals = goals;
        go.SetActive(true);
    }

    static Goals_Item_AchvKey_Mapping Map(int target, string key, string id = null)
    {
        // A target of -1 with an id ties the achievement to owning that item; a positive target
        // ties it to the goal's count reaching that number.
        return new Goals_Item_AchvKey_Mapping { target = target, achievementKey = key, getId = id };
    }

    static int Reported(string key)
    {
        // Counts reports for one achievement id, so repeated unlocks show up as more than one.
        return PlayGamesPlatform.ReportedAchievements.Count(a => a.Id == key);
    }

    static string[] Hits(GoogleAnalyticsV4 ga)
    {
        // Formats each sent hit as label=value for comparison with expected strings.
        return ga.Sent.Select(h => h.Label + "=" + h.Value).ToArray();
    }

    static string Logged(System.Action action)
    {
        // Console output goes into a buffer and is restored in finally, so a throwing action can't
        // leave the console captured for later tests.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void ScoreCountsWhileRunningAndTheRunEndKeepsAndPostsTheBest()
    {
        // The best score label starts at 0 and the high score key already exists in PlayerPrefs.
        Assert.Equal("0", scene.bestScoreText.text);
        Assert.True(PlayerPrefs.HasKey(ProbinsyanoConstants.HIGH_SCORE));
        AddServices();
        StartRun();
        // Two seconds of running yield a score of 200.
        EngineLoop.Run(2f);
        Assert.Equal(200, Var("Score"));
        SetVar("Rescued", 3);

        // Sending a new best updates the label, the HighScore variable and PlayerPrefs, sends one
        // analytics hit each for score and rescued citizens, and posts 200 to the high-score
        // leaderboard.
        ScoreTracker.SendScore();
        Assert.Equal("200", scene.bestScoreText.text);
        Assert.Equal(200, Var("HighScore"));
        Assert.Equal(200, PlayerPrefs.GetInt(ProbinsyanoConstants.HIGH_SCORE));
        Assert.Equal(3, PlayerPrefs.GetInt(ProbinsyanoConstants.HIGH_CITIZENS_SAVED));
        Assert.Contains("Highest score reached=200", Hits(scene.analytics.gaObject));
        Assert.Contains("Highest number of rescued citizens=3", Hits(scene.analytics.gaObject));
        Assert.Equal((GPGSIds.leaderboard_high_scores, 200L), PlayGamesPlatform.PostedScores.Single());

        // UpdateScore overwrites the stored best with 10 even though it is lower.
        ScoreTracker.UpdateScore(10);
        Assert.Equal("10", scene.bestScoreText.text);
        Assert.Equal(10, PlayerPrefs.GetInt(ProbinsyanoConstants.HIGH_SCORE));

        ScoreUpdate label = GameScene.Make("ScoreLabel").AddComponent<ScoreUpdate>();
        label.ownText = label.gameObject.AddComponent<TextMeshPro>();
        // ScoreUpdate writes the value as plain text into its own label.
        label.UpdateValue(120);
        Assert.Equal("120", label.ownText.text);
    }

    [Fact]
    public void SendScoreKeepsATiedBestAndSkipsAMissingHighScoreVariable()
    {
        // A scene without the HighScore variable, whose best score label is found by name.
        EngineLoop.Reset();
        // Stored bests equal the current values: 30 points and 2 rescued citizens.
        WorldVariableTracker.Declare("Score", 30);
        WorldVariableTracker.Declare("Rescued", 2);
        PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_SCORE, 30);
        PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_CITIZENS_SAVED, 2);
        TextMeshPro label = GameScene.Make("BestScore").AddComponent<TextMeshPro>();
        label.gameObject.SetActive(true);
        GameObject managers = GameScene.Make("Managers");
        AnalyticsClass analytics = managers.AddComponent<AnalyticsClass>();
        analytics.gaObject = managers.AddComponent<GoogleAnalyticsV4>();
        ScoreTracker tracker = managers.AddComponent<ScoreTracker>();
        managers.SetActive(true);
        // On activation the tracker fills the BestScore label from PlayerPrefs.
        Assert.Equal("30", label.text);

        // A score that only ties the best sends no hits and keeps 30.
        ScoreTracker.SendScore();
        Assert.Equal(30, tracker.GetCurrentHighScore());
        Assert.Empty(analytics.gaObject.Sent);

        SetVar("Score", 31);
        // 31 beats the best, so the label and one score hit follow; rescued citizens still tie at
        // 2, so no rescue hit is sent.
        ScoreTracker.SendScore();
        Assert.Equal("31", label.text);
        Assert.Equal(new[] { "Highest score reached=31" }, Hits(analytics.gaObject));
    }

    [Fact]
    public void AchievementsLoadCountAndUnlockThroughPlayServices()
    {
        // The stars goal starts from the STARS key, 40.
        PlayerPrefs.SetInt("STARS", 40);
        // A_LOOK uses the -1 target with the scene's costume id, which the player owns, so it is
        // reported on load.
        AddServices(Goal("stars", Map(50, "A_STARS")), Goal("costumes", Map(-1, "A_LOOK", GameScene.Costume)));
        EngineLoop.Run(0.1f);
        Assert.Equal(40, achievements.allGoals[0].currentValue);
        Assert.Equal(1, achievements.allGoals[1].currentValue);
        Assert.True(Reported("A_LOOK") > 0);

        // UpdateValue stores the sum in PlayerPrefs: 40 + 5 = 45.
        achievements.UpdateValue("stars", 5);
        Assert.Equal(45, PlayerPrefs.GetInt("STARS"));
        // After the direct update the goal reads 52, past the 50 target, and A_STARS is reported
        // exactly once.
        achievements.UpdateValueDirect("stars", 12);
        Assert.Equal(52, achievements.allGoals[0].currentValue);
        Assert.Equal(1, Reported("A_STARS"));
        // An unknown goal id is logged to the console, not thrown.
        Assert.Contains("No goal of id \"moon\"", Logged(() => achievements.UpdateValue("moon", 1)));
    }

    [Fact]
    public void GoalsCountOwnedItemsAndThresholdsAndUnlockOnce()
    {
        PlayerPrefs.SetInt("STARS", 40);
        // With costume_1 owned next to the scene's costume, the costumes goal counts 2 owned
        // items.
        scene.inventory.equippableItems.Add("costume_1");
        AddServices(Goal("stars", Map(45, "A_45")),
            Goal("costumes", Map(-1, "A_ONE", "costume_1"), Map(-1, "A_NINE", "costume_9"), Map(2, "A_TWO"), Map(3, "A_THREE")));
        EngineLoop.Run(0.1f);
        Assert.Equal(2, achievements.allGoals[1].currentValue);
        Assert.True(Reported("A_ONE") > 0 && Reported("A_TWO") > 0);
        // costume_9 is not owned and 3 is above the count of 2, so neither is reported.
        Assert.Equal(0, Reported("A_NINE") + Reported("A_THREE"));

        PlayGamesPlatform.ReportedAchievements.Clear();
        // 40 + 5 reaches the 45 target once; the later update of 2 does not report it again.
        achievements.UpdateValueDirect("stars", 5);
        achievements.UpdateValue("stars", 2);
        Assert.Equal(1, Reported("A_45"));
    }

    [Fact]
    public void PlayServicesSignInShowReportResetAndSignOut()
    {
        AddServices();
        // Start-up signs in and shows the sign-out button.
        EngineLoop.Run(0.1f);
        Assert.True(Social.localUser.authenticated);
        Assert.True(services.signoutButton.activeSelf);

        services.ShowAchievements();
        services.ShowLeaderboards(GPGSIds.leaderboard_high_scores);
        services.LogAchievement(GPGSIds.achievement_jogger);
        services.SetScore(77);
        Assert.Equal(1, PlayGamesPlatform.AchievementsUIShown);
        Assert.Equal(new[] { GPGSIds.leaderboard_high_scores }, PlayGamesPlatform.LeaderboardsShown);
        Assert.Equal(1, Reported(GPGSIds.achievement_jogger));
        Assert.Equal(77, PlayGamesPlatform.PostedScores.Single().Score);

        // Both reset calls go to the Games management API over the network; with none available
        // the errors are only logged.
        string log = Logged(() =>
        {
            services.ResetAchievements();
            services.ResetLeaderboard();
            EngineLoop.Run(0.05f);
        });
        Assert.Contains("www error: No network here: the request to https://www.googleapis.com/games/v1management/achievements/reset", log);
        Assert.Contains("www error: No network here: the request to https://www.googleapis.com/games/v1management/scores/reset", log);

        // SignIn while signed in signs out and resets the button text.
        services.SignIn();
        Assert.False(Social.localUser.authenticated);
        Assert.Equal("Sign In", services.signInButtonText.text);
    }

    [Fact]
    public void SignedOutServicesSendNothingAndKeepTheQueuedStepPastAFailedSignIn()
    {
        // Sign-in fails from here on until the flag is set back.
        PlayGamesPlatform.SignInSucceeds = false;
        AddServices(Goal("costumes"));
        EngineLoop.Run(0.1f);
        // A failed start-up sign-in shows no notification.
        Assert.Empty(UIManager.Notifications);
        Assert.False(services.signoutButton.activeSelf);
        services.LogAchievement(GPGSIds.achievement_jogger);
        services.SetScore(5);
        Assert.Empty(PlayGamesPlatform.ReportedAchievements);
        Assert.Empty(PlayGamesPlatform.PostedScores);

        // Asking for a leaderboard while signed out shows a loading overlay and tries to sign in;
        // one frame later that attempt has failed, the overlay is hidden and an Error notification
        // is shown.
        services.ShowLeaderboards("board");
        UINotification overlay = UIManager.Notifications.Single();
        Assert.Equal("LoadingOverlay", overlay.name);
        Assert.True(overlay.notificationContainer.isVisible);
        EngineLoop.Step(0.02f);
        Assert.False(overlay.notificationContainer.isVisible);
        Assert.Equal("Error", UIManager.Notifications.Last().name);
        Assert.Empty(PlayGamesPlatform.LeaderboardsShown);

        PlayGamesPlatform.SignInSucceeds = true;
        // A later successful sign-in runs the queued step, showing board without another Error.
        services.SignIn();
        EngineLoop.Step(0.02f);
        Assert.False(UIManager.Notifications.Last().notificationContainer.isVisible);
        Assert.Equal(1, UIManager.Notifications.Count(n => n.name == "Error"));
        Assert.Equal(new[] { "board" }, PlayGamesPlatform.LeaderboardsShown);
    }

    [Fact]
    public void AnalyticsStartsASessionTimesTheGameAndTracksPlayMakerEvents()
    {
        // The test sets the Android platform and expects two trackAppLaunch calls once play has
        // started.
        Application.platform = RuntimePlatform.Android;
        GameScene.Make("AppsFlyer").AddComponent<InitializeAppsFlyer>().gameObject.SetActive(true);
        StartPlay();
        Assert.True(scene.analytics.gaObject.sessionStarted);
        Assert.Equal(2, AppsFlyer.Calls.Count(c => c == "trackAppLaunch"));
        EngineLoop.Run(2f);

        // Reporting a revive sends the game length so far, 2 s, and resets the game timer.
        AnalyticsClass.TrackPlayerReviveStatic();
        Assert.Equal(0f, scene.analytics.gameTimer);
        AnalyticsClass.TrackTotalGameTimerStatic();
        // PlayMaker actions send their hit on Enter and finish at once; the screen hit carries
        // value 0.
        FsmStateAction trackEvent = new AnalyticsTrackEvent { eventCategory = "Shop", eventAction = "Buy", eventLabel = "Heart", eventValue = 4 };
        FsmStateAction trackScreen = new AnalyticsTrackScreen { screenName = "Loadout" };
        trackEvent.Enter();
        trackScreen.Enter();
        Assert.True(trackEvent.Finished && trackScreen.Finished);
        // Quitting sends the session length and leaves nothing queued.
        Application.Quit();
        Assert.Equal(new[] { "Used costume " + GameScene.Costume + "=1", "Game length when user died and used continue=2", "Total gameplay time=2",
            "Heart=4", "Loadout=0", "Game length per session=3" }, Hits(scene.analytics.gaObject));
        Assert.Empty(scene.analytics.gaObject.Queued);
    }

    [Fact]
    public void AnalyticsTimersGrowOnlyWhileOn()
    {
        // Timers stay at 0 until started.
        EngineLoop.Run(1f);
        Assert.Equal(0f, scene.analytics.gameTimer + scene.analytics.totalGameTimer);
        scene.analytics.StartGameTimer();
        scene.analytics.StartTotalGameTimer();
        EngineLoop.Run(1f);
        scene.analytics.StopGameTimer();
        scene.analytics.StopTotalGameTimer();
        // Time after stopping is not counted, so each timer reads 1 s.
        EngineLoop.Run(1f);
        Assert.Equal(1f, scene.analytics.gameTimer, 3);
        Assert.Equal(1f, scene.analytics.totalGameTimer, 3);
        // Starting the game timer again resets it to 0 instead of resuming.
        scene.analytics.StartGameTimer();
        Assert.Equal(0f, scene.analytics.gameTimer);
    }
}
