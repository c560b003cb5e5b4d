/*
 * Inspector data only: a sync condition and a list that pairs an int or float stat with a
 * leaderboard id; no behaviour is defined here.
 */
using UnityEngine;
using System;

[AddComponentMenu ( "Prisavio/GameCenter/NoGameCenterLeaderboardSync" )]
public class NoGameCenterLeaderboardSync : MonoBehaviour 
{
	public enum SyncConditions
	{
		kAlways,
		kMissMatch
	}

	public bool					mIsDebugLog;
	public SyncConditions		mSyncCondition;

	public LeaderboardSyncInfo[] mLeaderboardInfos;


}

[Serializable]
public class LeaderboardSyncInfo
{
	public NoStatInt	mIntStat;		// value to report
	public NoStatFloat	mFloatStat;		// value to report
	public string		mLeaderboardId;	// id for leaderboard
}
