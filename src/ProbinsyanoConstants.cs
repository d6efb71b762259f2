/// <summary>
/// PlayerPrefs keys shared by the tutorial, the game UI and the score tracker.
/// </summary>
public static class ProbinsyanoConstants {
    #region PLAYERPREFS KEYS

        public static string HAS_SHOWN_TUTORIAL = "HAS_SHOWN_TUTORIAL";
        public static string HIGH_SCORE = "HIGH_SCORE";
        public static string HIGH_CITIZENS_SAVED = "HIGH_CITIZENS_SAVED";

    #endregion
}
