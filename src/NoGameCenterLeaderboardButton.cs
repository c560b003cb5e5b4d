/*
 * Opens a leaderboard through NoGameCenter mTriggerDelay seconds after the attached NoButton
 * triggers, using mLeaderboardName unless SetName has replaced it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu ( "Prisavio/GameCenter/NoGameCenterLeaderboardButton" )]
[RequireComponent ( typeof ( NoButton ) )]
public class NoGameCenterLeaderboardButton : MonoBehaviour 
{
	public bool mIsDebug;
	public string mLeaderboardName;
	public string mLeaderboardIdAndroid;

	public LeaderboardTimeScope mTimeScope;
	public float mTriggerDelay;

	private string mName;

	void Awake ()
	{
		// Copying the name once lets SetName change the board at run time without touching the
		// inspector value.
		mName = mLeaderboardName;

		NoButton comp = GetComponent<NoButton>();

		if ( comp != null )
		{
			comp.HandleButtonTriggered += Button;
		}
	}

	void Button ()
	{
		StartCoroutine ( OnButton () );
	}

	IEnumerator OnButton ()
	{
		yield return new WaitForSeconds ( mTriggerDelay );

		// OpenLeaderboard calls Authenticate first when not signed in, then shows the board.
		NoGameCenter.sInstance.OpenLeaderboard ( mName, mTimeScope );
	}

	public void SetName ( string inName )
	{
		mName = inName;

		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenterLeaderboardButton", "SetName:" + mName );
		}
	}
}
