/*
 * Keeps the best score and the best rescued-citizen count in PlayerPrefs, mirrors the best score
 * into the HighScore world variable and a BestScore text object, and reports new records. OnEnable
 * loads both values, writing zero for any missing key. The static SendScore compares the Score and
 * Rescued world variables with the stored bests, saves and sends analytics for any new record, and
 * submits the run's score to the leaderboard whenever a play-services object is found. UpdateScore
 * overwrites the best score with any value, higher or not.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using DoozyUI;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;

public class ScoreTracker : DoozyUI.Singleton<ScoreTracker>
{
    private int currentHighScore = 0;
    private int currentHighCitizensSaved = 0;
    public TextMeshPro bestScoreText;

    public int GetCurrentHighScore()
    {
        return currentHighScore;
    }

    private void OnEnable()
    {
        // A missing key is written as zero so later reads find a stored value.
        if(PlayerPrefs.HasKey(ProbinsyanoConstants.HIGH_SCORE))
        {
            currentHighScore = PlayerPrefs.GetInt(ProbinsyanoConstants.HIGH_SCORE);
        }
        else
        {
            currentHighScore = 0;
            PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_SCORE, currentHighScore);
        }

        if(PlayerPrefs.HasKey(ProbinsyanoConstants.HIGH_CITIZENS_SAVED))
        {
            currentHighCitizensSaved = PlayerPrefs.GetInt(ProbinsyanoConstants.HIGH_CITIZENS_SAVED);
        }
        else
        {
            currentHighCitizensSaved = 0;
            PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_CITIZENS_SAVED, currentHighCitizensSaved);
        }

        SetWorldVariableHighScore();
        FindBestScoreText();

        bestScoreText.text = currentHighScore + string.Empty;

        
    }
    private void FindBestScoreText()
    {
        // Looked up by the scene object name BestScore only when no label was assigned in the
        // Inspector.
        if(bestScoreText == null)
        {
            bestScoreText = GameObject.Find("BestScore").GetComponent<TextMeshPro>();
        }
    }
    IEnumerator SetHighScoreText()
    {
        // Waits five seconds, then redraws the label from the singleton's stored best.
        yield return new WaitForSeconds(5f);
        Instance.bestScoreText.text = Instance.currentHighScore + string.Empty;
    }

    public static void SendScore()
    {
        InGameWorldVariable inGameScore = WorldVariableTracker.GetWorldVariable("Score");
        // Falls back to a scene search when the singleton reference is null.
        var instance = DoozyUI.Singleton<ScoreTracker>.Instance;
        if(instance == null)
        {
            instance = GameObject.FindObjectOfType<ScoreTracker>();
        }
        // Only a strictly higher score is saved; for example, a run of 1200 against a best of 1500
        // changes nothing here, though it is still sent to the leaderboard below.
        if (inGameScore.CurrentIntValue > instance.currentHighScore)
        {
            instance.currentHighScore = inGameScore.CurrentIntValue;
            PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_SCORE, instance.currentHighScore);
            instance.SetWorldVariableHighScore();
            if (instance.bestScoreText == null)
            {
                instance.bestScoreText = GameObject.Find("BestScore").GetComponent<TextMeshPro>();
            }
            
            instance.bestScoreText.text = instance.currentHighScore + string.Empty;

            // send analytics event
            AnalyticsClass.Instance.SendEvent("Gameplay", "Gameplay", "Highest score reached", instance.currentHighScore);
        }

        InGameWorldVariable inGameRescuedCitizens = WorldVariableTracker.GetWorldVariable("Rescued");
        // The citizen record is kept apart from the score record, so either can change without the
        // other, and no label shows it here.
        if (inGameRescuedCitizens.CurrentIntValue > instance.currentHighCitizensSaved)
        {
            instance.currentHighCitizensSaved = inGameRescuedCitizens.CurrentIntValue;
            PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_CITIZENS_SAVED, instance.currentHighCitizensSaved);

            // send analytics event
            AnalyticsClass.Instance.SendEvent("Gameplay", "Gameplay", "Highest number of rescued citizens", instance.currentHighCitizensSaved);
        }

        var pInstance = MoreMountains.Tools.Singleton<PlayServicesClass>.Instance;
        if (pInstance == null)
        {
            pInstance = GameObject.FindObjectOfType<PlayServicesClass>();
        }
        if(pInstance!= null)
        {
            // Submits this run's score, not the stored best; SetScore skips it when the user is
            // not signed in.
            pInstance.SetScore(inGameScore.CurrentIntValue);
        }
    }

    public static void UpdateScore(int value)
    {
        var instance = DoozyUI.Singleton<ScoreTracker>.Instance;
        if (instance == null)
        {
            instance = GameObject.FindObjectOfType<ScoreTracker>();
        }
        // Assigns without comparing, so a lower value replaces the best in memory and PlayerPrefs;
        // the HighScore world variable is not updated here.
        instance.currentHighScore = value;
        PlayerPrefs.SetInt(ProbinsyanoConstants.HIGH_SCORE, instance.currentHighScore);
        if (instance.bestScoreText == null)
        {
            instance.bestScoreText = GameObject.Find("BestScore").GetComponent<TextMeshPro>();
        }
        instance.bestScoreText.text = instance.currentHighScore + string.Empty;
    }

    private void SetWorldVariableHighScore()
    {
        InGameWorldVariable inGameScore = WorldVariableTracker.GetWorldVariable("HighScore");
        // Skipped when no HighScore world variable is found.
        if (inGameScore != null)
        {
            inGameScore.SetIntValueIfAllowed(currentHighScore);
        }
    }
}
