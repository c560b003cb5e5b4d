using UnityEngine;

/// <summary>
/// Per-achievement reporter that keeps the achieved and reported flags in NoStatBool stats keyed by
/// mID.
/// </summary>
[AddComponentMenu ( "Prisavio/GameCenter/NoAchievement" )]
public class NoAchievement : MonoBehaviour 
{
	public bool mIsProgressive;
	public string mID;
	public string mAndroidID;

	private bool mIsListeningForAuthentication = false;
	private NoStatBool mIsAchievedStat;
	private NoStatBool mIsReportedStat;
	private double mProgress;


	// //////////////////////////////////////////////////////////////// //
	// External Call
	// //////////////////////////////////////////////////////////////// //
	public static void ReportProgress ( string inId, float inProgress = 100 )
	{
		NoDebug.Log ( "NoAchievement", "ReportProgress[" + inId + "]:" + inProgress );

		// Scans every NoAchievement in the scene, so each matching component reports; none report
		// when no id matches.
		foreach ( NoAchievement a in FindObjectsOfType <NoAchievement>() )
		{
			if ( inId == a.mID )
			{
				a.Report ( inProgress );
			}
		}
	}



	// //////////////////////////////////////////////////////////////// //
	// UNITY CALLBACK
	// //////////////////////////////////////////////////////////////// //
	void Awake ()
	{
		// Key example: mID "win" gives "NoAchievement_win_Achieved"; changing mID detaches it from
		// earlier saved stats.
		string prefix = "NoAchievement_" + mID + "_";
		mIsAchievedStat = new NoStatBool ( prefix + "Achieved" );
		mIsReportedStat = new NoStatBool ( prefix + "Reported" );
	}

	void Start ()
	{
		// Start assumes NoGameCenter has already set sInstance in its Awake.
		if ( NoGameCenter.sInstance.IsAuthenticated() && mIsAchievedStat.value && ! mIsReportedStat.value )
		{
			// Try one more time to make sure
			ReportAchieved ( 100 );
		}
	}

	/// <summary>
	/// Fires once per sign-in: the handler unsubscribes itself before reporting again, in full
	/// when achieved, or a progressive one's progress last given to Report.
	/// </summary>
	void OnAuthentication ()
	{
		// Remove Event
		NoGameCenter.sInstance.HandleAuthentication -= OnAuthentication;
		mIsListeningForAuthentication = false;

		// Try one more time to make sure
		if ( mIsAchievedStat.value && ! mIsReportedStat.value )
		{
			ReportAchieved ( 100 );
		}
		else if ( mIsProgressive && ! mIsAchievedStat.value )
		{
			ReportAchieved ( mProgress );
		}
	}

	/// <summary>
	/// Removes the auth listener so a destroyed component is not called back.
	/// </summary>
	void OnDestroy ()
	{
		// Remove Event
		if ( mIsListeningForAuthentication )
		{
			NoGameCenter.sInstance.HandleAuthentication -= OnAuthentication;
			mIsListeningForAuthentication = false;
		}
	}

	/// <summary>
	/// Callbacks arrive for every achievement, so only the one matching this platform's id is
	/// handled; a report of partial progress leaves the achievement unreported.
	/// </summary>
	void OnReportSucceeded ( string inId )
	{
		if ( inId == PlatformID () )
		{
			mIsReportedStat.value = mIsAchievedStat.value;

			// Unregister Events
			NoGameCenter.sInstance.HandleAchievementReportSucceeded -= OnReportSucceeded;
			NoGameCenter.sInstance.HandleAchievementReportFailed -= OnReportFailed;
		}
	}

	void OnReportFailed ( string inId )
	{
		if ( inId == PlatformID () )
		{
			Debug.LogWarning ( GetType() + ": " + "HandledAchievementReportFailed." );

			// Clears the achieved flag after a failed report.
			mIsAchievedStat.value = false;

			// Unregister Events
			NoGameCenter.sInstance.HandleAchievementReportSucceeded -= OnReportSucceeded;
			NoGameCenter.sInstance.HandleAchievementReportFailed -= OnReportFailed;
		}
	}

	
	// //////////////////////////////////////////////////////////////// //
	// INTERNAL METHOD
	// //////////////////////////////////////////////////////////////// //
	public void Report ( double inProgress = 100 )
	{
		mProgress = inProgress;

		switch ( Application.platform )
		{
		case RuntimePlatform.OSXEditor:
			
		case RuntimePlatform.IPhonePlayer:
			
			// Progressive achievements count as achieved only at exactly 100.
			if ( ! mIsProgressive || ( mIsProgressive ) && inProgress == 100 )
			{
				if ( ! mIsAchievedStat.value )
				{
					mIsAchievedStat.value = true;
				}
			}

			if (!mIsListeningForAuthentication)
			{
				NoGameCenter.sInstance.HandleAuthentication += OnAuthentication;
				mIsListeningForAuthentication = true;
			}

			if ( NoGameCenter.sInstance.IsAuthenticated() )
			{
				// A full 100 is sent as 99.9 here.
				ReportAchieved ( inProgress == 100 ? 99.9f : inProgress );
			}

			break;
		case RuntimePlatform.Android:
			
			if ( ! mIsProgressive || ( mIsProgressive && ( inProgress == 100f ) ) )
			{
				mIsAchievedStat.value = true;
				
				// Auth
				if ( ! mIsListeningForAuthentication )
				{
					NoGameCenter.sInstance.HandleAuthentication += OnAuthentication;
					mIsListeningForAuthentication = true;
				}
				
				NoGameCenter.sInstance.ReportAchievement ( mAndroidID, inProgress );
			}
			
			break;
			
		default:
			
			// Just Echo
			NoDebug.Log ( GetType(), "NOTE::Fake Achievement reported:: " + mID + " : " + inProgress + "%" );
			
			break;
		}
	}

	/// <summary>
	/// Subscribes to both result events; the matching handler unsubscribes both on the first result
	/// for mID.
	/// </summary>
	private void ReportAchieved ( double inProgress )
	{
		// Auth
		NoGameCenter.sInstance.HandleAchievementReportSucceeded += OnReportSucceeded;
		NoGameCenter.sInstance.HandleAchievementReportFailed += OnReportFailed;
		
		NoGameCenter.sInstance.ReportAchievement ( PlatformID (), inProgress );
	}

	/// <summary>
	/// The id the platform's service knows this achievement by: mAndroidID on Android, else mID.
	/// </summary>
	private string PlatformID ()
	{
		return Application.platform == RuntimePlatform.Android ? mAndroidID : mID;
	}
}
