/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and score reporting for the game's
 * UI buttons. Start configures and activates the platform and attempts a sign-in with showError
 * off, so a failure there shows no dialog. When the user must sign in before viewing achievements
 * or a leaderboard, nextStep and selectedLeaderboard remember the request so SignInCallback can
 * open that UI once authentication succeeds. SignIn acts as a toggle, signing in when signed out
 * and signing out otherwise. The reset methods post requests from coroutines and only log the
 * outcome.
 */
using DarkTonic.CoreGameKit;
using DoozyUI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using MoreMountains.Tools;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayServicesClass : MoreMountains.Tools.Singleton<PlayServicesClass>
{
    public TextMeshProUGUI signInButtonText, authStatus;
    public TMP_InputField inputField;

    public GameObject signoutButton;

    /// <summary>
    /// Set before user-initiated sign-ins and cleared after one error dialog, so only failures the
    /// user asked for produce a dialog.
    /// </summary>
    private bool showError;

    private UINotification overlayNotif;

    /// <summary>
    /// Guards Start's automatic sign-in; SignInCallback sets it on any result, success or failure.
    /// </summary>
    private bool triedSignIn;



    /// <summary>
    /// Pending UI to open after a successful sign-in; SignInCallback resets it to NONE after acting
    /// on it.
    /// </summary>
    private NextStep nextStep;
    private string selectedLeaderboard;

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        this.showError = false;
        if (!this.triedSignIn)
        {
            PlayGamesPlatform.Instance.Authenticate(new System.Action<bool>(this.SignInCallback));
        }

        nextStep = NextStep.NONE;
    }

    public void SignIn()
    {
        if (!PlayGamesPlatform.Instance.localUser.authenticated)
        {
            this.showError = true;
            // The second argument false asks for an interactive sign-in rather than a silent one.
            PlayGamesPlatform.Instance.Authenticate(new System.Action<bool>(this.SignInCallback), false);
            Sprite nilSprite = null;

            // The notification is kept in overlayNotif so SignInCallback can hide it when
            // authentication finishes.
            this.overlayNotif = UIManager.ShowNotification("LoadingOverlay", -1, false, nilSprite, null);
        }
        else
        {
            // When already signed in, the same button signs out and clears the label and status
            // text.
            PlayGamesPlatform.Instance.SignOut();

            signInButtonText.text = "Sign In";
            authStatus.text = string.Empty;
        }
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    private void HideLoadingOverlay()
    {
        // Null until SignIn has shown an overlay, as when the callback answers Start's first
        // attempt.
        if (this.overlayNotif != null)
            this.overlayNotif.HideNotification(true);
    }

    public void SignInCallback(bool success)
    {
        this.HideLoadingOverlay();
        this.triedSignIn = true;
        if (success)
        {
            // Resumes the request that triggered sign-in; for example, ShowLeaderboards called
            // while signed out sets LEADERBOARDS and stores the id, and this branch then opens
            // that leaderboard.
            switch (this.nextStep)
            {
                case NextStep.ACHIEVEMENTS:
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
                    break;
                case NextStep.LEADERBOARDS:
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(this.selectedLeaderboard);
                    break;
                default:
                    break;
            }
            this.nextStep = NextStep.NONE;

            this.signoutButton.SetActive(true);

            // Achievement tracking is initialised only after a successful sign-in.
            MoreMountains.Tools.Singleton<AchievementsTracker>.Instance.ManualInit();
        }
        else
        {
            Debug.Log("Sign-in failed...");
            // showError is false for Start's attempt, so only user-initiated failures show the
            // dialog, once, before the flag is cleared.
            if (this.showError)
            {
                UIManager.ShowNotification("Error", -1f, false, "Sign-In Error", "Cannot sign-in to Google Play.", null, new string[] { "Okay" }, new string[] { "Okay" }, null, null);
                this.showError = false;
            }

            this.signoutButton.SetActive(false);
        }
    }

    enum NextStep
    {
        NONE,
        ACHIEVEMENTS,
        LEADERBOARDS
    }

    public void ShowAchievements()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Debug.Log("Cannot show Achievements, not logged in");
            nextStep = NextStep.ACHIEVEMENTS;
            showError = true;
            SignIn();
        }
    }

    public void LogAchievement(string achievement)
    {
        // Uses Unity's Social API for the check; Activate in Start makes Play Games the active
        // social platform, so this reflects the same user.
        if (!Social.localUser.authenticated)
            return;

        // Reports 100 percent progress, which unlocks the achievement; the result is only logged.
        PlayGamesPlatform.Instance.ReportProgress(achievement, 100.0f, success =>
        {
            Debug.Log(achievement + " Unlock: " + success);
        });
    }

    public void ShowLeaderboards(string leaderboardId)
    {
        // Stored before the check so SignInCallback can open the same leaderboard after a sign-in.
        this.selectedLeaderboard = leaderboardId;
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(this.selectedLeaderboard);
        }
        else
        {
            Debug.Log("Cannot show leaderboard: not authenticated");
            nextStep = NextStep.LEADERBOARDS;
            showError = true;
            SignIn();
        }
    }

    public void SetScore()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Reads the score from the input field; int.Parse throws on empty or non-numeric text.
            PlayGamesPlatform.Instance.ReportScore(int.Parse(inputField.text),
              GPGSIds.leaderboard_high_scores, success =>
              {
                  Debug.Log("Leaderboard update success: " + success);
              });
        }
    }

    public void SetScore(int value)
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ReportScore(value,
              GPGSIds.leaderboard_high_scores, success =>
              {
                  Debug.Log("Leaderboard update success: " + success);
              });
        }
    }

    public void ResetAchievements()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Started by name, so this string must match the coroutine method's name.
            StartCoroutine("ResetAchievementsCoroutine");
        }
    }

    IEnumerator ResetAchievementsCoroutine()
    {
        WWWForm urlForm = new WWWForm();
        // Posts an empty form; the yield waits for the request to finish before its error is
        // inspected.
        WWW urlCall = new WWW("https://www.googleapis.com/games/v1management/achievements/reset", urlForm);
        yield return urlCall;

        if (string.IsNullOrEmpty(urlCall.error))
        {
            Debug.Log("response: " + urlCall.text);
        }
        else
        {
            Debug.Log("www error: " + urlCall.error);
        }
    }

    public void ResetLeaderboard()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Started by name, like the achievements reset, so the string must match the method
            // name.
            StartCoroutine("ResetLeaderboardCoroutine");
        }
    }

    IEnumerator ResetLeaderboardCoroutine()
    {
        WWWForm urlForm = new WWWForm();
        WWW urlCall = new WWW("https://www.googleapis.com/games/v1management/scores/reset", urlForm);
        yield return urlCall;

        if (string.IsNullOrEmpty(urlCall.error))
        {
            Debug.Log("response: " + urlCall.text);
        }
        else
        {
            Debug.Log("www error: " + urlCall.error);
        }
    }
}
