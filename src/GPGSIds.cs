/*
 * Holds string identifiers for achievements and a leaderboard, so callers can use named constants
 * instead of literal IDs. Because each one is const, its value is inlined into the code that uses
 * it, and an edit takes effect only when that code is recompiled.
 */
using UnityEngine;

public static class GPGSIds
{
	// Achievement IDs
	public const string achievement_jogger = "ACHIEVEMENT_ID_JOGGER";
	public const string achievement_the_savior = "ACHIEVEMENT_ID_THE_SAVIOR";
	public const string achievement_remarkable = "ACHIEVEMENT_ID_REMARKABLE";
	public const string achievement_run_run = "ACHIEVEMENT_ID_RUN_RUN";
	public const string achievement_marathoner = "ACHIEVEMENT_ID_MARATHONER";
	public const string achievement_collect_them_all = "ACHIEVEMENT_ID_COLLECT_THEM_ALL";
	public const string achievement_killer_look = "ACHIEVEMENT_ID_KILLER_LOOK";
	/// <summary>
	/// This is the only leaderboard identifier, placed among the achievement constants.
	/// </summary>
	public const string leaderboard_high_scores = "LEADERBOARD_ID_HIGH_SCORES";
	public const string achievement_citizen_patrol = "ACHIEVEMENT_ID_CITIZEN_PATROL";
	public const string achievement_honorable = "ACHIEVEMENT_ID_HONORABLE";
	public const string achievement_cardo_in_action = "ACHIEVEMENT_ID_CARDO_IN_ACTION";
	public const string achievement_role_model = "ACHIEVEMENT_ID_ROLE_MODEL";
	public const string achievement_friendly = "ACHIEVEMENT_ID_FRIENDLY";
	public const string achievement_saf = "ACHIEVEMENT_ID_SAF";
	public const string achievement_outstanding = "ACHIEVEMENT_ID_OUTSTANDING";
}
