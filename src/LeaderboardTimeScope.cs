/*
 * Defines three values for a leaderboard's time span: today, week and all time.
 */
using UnityEngine;

public enum LeaderboardTimeScope
{
	Today,
	Week,
	AllTime
}
