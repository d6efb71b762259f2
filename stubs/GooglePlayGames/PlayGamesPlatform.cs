// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi). The service is not
// rebuilt: sign-in answers on the next frame, through a coroutine on a hidden runner object, with
// success unless the host sets SignInSucceeds = false. What a signed-in user sends is kept in static
// lists the host reads (reported achievements, posted scores, shown screens); report and score
// callbacks also answer on the next frame. EngineLoop.Reset signs out and clears them.
using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>Stand-in only: the answer the next sign-ins give.</summary>
        public static bool SignInSucceeds = true;
        public static bool DebugLogEnabled;

        /// <summary>Stand-in only: what the service received, in order.</summary>
        public static readonly List<(string Id, double Progress)> ReportedAchievements = new List<(string, double)>();
        public static readonly List<(string Board, long Score)> PostedScores = new List<(string, long)>();
        public static readonly List<string> LeaderboardsShown = new List<string>();
        public static int AchievementsUIShown;

        static PlayGamesPlatform instance;
        static Runner runner;
        readonly User user = new User();

        static PlayGamesPlatform()
        {
            EngineLoop.Resetting += () =>
            {
                instance = null;
                SignInSucceeds = true;
                DebugLogEnabled = false;
                ReportedAchievements.Clear();
                PostedScores.Clear();
                LeaderboardsShown.Clear();
                AchievementsUIShown = 0;
            };
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance ??= new PlayGamesPlatform(); }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            // The configuration is ignored in this stub. In Google Play Games, the configuration
            // given here sets up the client that sign-in and later calls use.
            instance ??= new PlayGamesPlatform();
        }

        /// <summary>Makes this platform Social.Active, so Social.localUser is its user.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        public void Authenticate(Action<bool> callback, bool silent = false)
        {
            Log(silent ? "silent sign-in" : "sign-in");
            Later(() =>
            {
                user.authenticated = SignInSucceeds;
                Log(SignInSucceeds ? "signed in" : "sign-in failed");
                callback?.Invoke(SignInSucceeds);
            });
        }

        public void SignOut()
        {
            user.authenticated = false;
            Log("signed out");
        }

        public void ShowAchievementsUI()
        {
            if (Allowed("achievements UI"))
            {
                AchievementsUIShown++;
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (Allowed("leaderboard UI " + leaderboardId))
            {
                LeaderboardsShown.Add(leaderboardId);
            }
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            bool ok = Allowed("progress " + achievementId + " " + progress);
            if (ok)
            {
                ReportedAchievements.Add((achievementId, progress));
            }
            Later(() => callback?.Invoke(ok));
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = Allowed("score " + score + " to " + board);
            if (ok)
            {
                PostedScores.Add((board, score));
            }
            Later(() => callback?.Invoke(ok));
        }

        bool Allowed(string what)
        {
            Log((user.authenticated ? "" : "not signed in, dropped: ") + what);
            return user.authenticated;
        }

        static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("PlayGamesPlatform: " + message);
            }
        }

        static void Later(Action answer)
        {
            if (runner == null)
            {
                runner = new GameObject("PlayGamesRunner").AddComponent<Runner>();
            }
            runner.StartCoroutine(NextFrame(answer));
        }

        static IEnumerator NextFrame(Action answer)
        {
            yield return null;
            answer();
        }

        sealed class User : ILocalUser
        {
            public bool authenticated { get; set; }
        }

        sealed class Runner : MonoBehaviour
        {
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                // This stub's builder keeps no settings and always gives an empty configuration.
                // In Google Play Games, the options set on the builder are carried into the
                // configuration it builds.
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
