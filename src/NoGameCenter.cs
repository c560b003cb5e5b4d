using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms.Impl;

[AddComponentMenu ( "Prisavio/GameCenter/NoGameCenter" )]
public partial class NoGameCenter : MonoBehaviour 
{
	// //////////////////////////////////////////////////////////////// //
	// INTERNAL
	// //////////////////////////////////////////////////////////////// //
	public bool mIsDebug;
	
	public static NoGameCenter sInstance;
	public delegate void		OnAction		();
	public delegate void		OnString		( string inString );

	private bool						mIsAuthenticated;
	
	public event OnAction		HandleAuthentication;
	public event OnAction		HandleSignOut;
	public event OnString		HandleAchievementReportFailed;
	public event OnString		HandleAchievementReportSucceeded;
	
	
	// //////////////////////////////////////////////////////////////// //
	// UNITY CALLBACK
	// //////////////////////////////////////////////////////////////// //
	void Awake ()
	{
		// Singleton
		sInstance = this;
		
		#if ( UNITY_ANDROID )
		
		PlayGamesClientConfiguration config =
			new PlayGamesClientConfiguration.Builder ()
				.EnableSavedGames()
				.Build ();
		PlayGamesPlatform.InitializeInstance ( config );
		
		#endif

		Authenticate();
	}
	
	
	// //////////////////////////////////////////////////////////////// //
	// INTERNAL METHOD
	// //////////////////////////////////////////////////////////////// //
	public void Authenticate ()
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "Authenticate" );
		}
		
		switch ( Application.platform )
		{
		case RuntimePlatform.OSXEditor:
			
		case RuntimePlatform.IPhonePlayer:

			mIsAuthenticated = Social.localUser.authenticated;

			if ( mIsAuthenticated )
			{
				OnAuthenticated();
			}
			else
			{
				Social.localUser.Authenticate ( delegate ( bool inIsSuccess )
				                               {
					NoDebug.Log ( "NoGameCenter", "Social.localUser.Authenticate" );
					if ( inIsSuccess )
					{
						OnAuthenticated();
					}
				} );
			}

            break;
			
		case RuntimePlatform.Android:
			
			if ( ! Social.localUser.authenticated )
			{
				if (mIsDebug)
				{
					NoDebug.Log ( "NoGameCenter", "Authenticate" );
					NoDebug.Log ( "NoGameCenter", "Social.localUser.authenticated : " + Social.localUser.authenticated);
				}

				Social.localUser.Authenticate ( delegate ( bool inIsSuccess )
				                               {
					NoGameCenter.sInstance.OnAuthenticatedAndroid ( inIsSuccess ? "success" : "fail" );
				} );
			}
			else
			{
				if (mIsDebug)
				{
					NoDebug.Log ( "NoGameCenter", "AlreadyAuthenticate" );
					NoDebug.Log ( "NoGameCenter", "Social.localUser.authenticated : " + Social.localUser.authenticated);
				}

				OnAuthenticatedAndroid ( "success" );
			}

			break;
			
		default:

			NoDebug.Log ( "NoGameCenter", "NOTE::Authenticated: ");
			OnAuthenticated();

			break;
		}
	}

	public bool IsAuthenticated ()
	{
		return mIsAuthenticated;
	}

	private void OnAuthenticated ()
	{
		mIsAuthenticated = true;

		// Fire Event
		if ( HandleAuthentication != null )
		{
			HandleAuthentication ();
		}
	}

	private void OnAuthenticatedAndroid ( string inString )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", inString );
		}

		// Check Result
		if ( inString == "success" )
		{
			OnAuthenticated();
		}
		else
		{
			// Stays signed out until the next Authenticate: on resume, a report or a board
			mIsAuthenticated = false;
		}
	}

	private void OnAuthenticatedFailedAndroid ( string inString )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "OnAuthenticatedFailedAndroid( '" + inString + "' )" );
		}

		mIsAuthenticated = false;
	}

	private void OnAchievementReportSucceded ( string inId )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "OnAchievementReportSucceeded( " + inId + " )");
		}

		
		if ( HandleAchievementReportSucceeded != null )
		{
			HandleAchievementReportSucceeded ( inId );
		}
	}
	
	private void OnAchievementReportFailed ( string inId )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "OnAchievementReportFailed( " + inId + " )");
		}

		if ( HandleAchievementReportFailed != null )
		{
			HandleAchievementReportFailed ( inId );
		}
	}

	private void OnAchievementReportSuccededAndroid ( string inId, bool inIsAchieved )
	{

		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "OnReportSucceded:" + inId + ":IsAchieved:'" + inIsAchieved + "'");
		}
		
		if ( HandleAchievementReportSucceeded != null )
		{
			HandleAchievementReportSucceeded ( inId );
		}
	}

	private void OnAchievementReportFailedAndroid ( string inId, string inString2 )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "OnReportFailed:" + inId + " inString2:" + inString2);
		}
		
		if ( HandleAchievementReportFailed != null )
		{
			HandleAchievementReportFailed ( inId );
		}
	}

	private void OnApplicationPause ( bool inIsPaused )
	{
		if ( ! inIsPaused )
		{
			Authenticate();
		}
	}

	private void OnEnable ()
	{
	}

	private void OnScoreSubmitFailedAndroid ( string inString1, string inString2 )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "ReportScore:Failed:" + inString1 + ":" + inString2 );
		}
	}
	
	private void OnScoreSubmitSucceededAndroid ( string inString, Dictionary <string, object> inDictionary )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "ReportScore:Succeeded:" + inString );
		}
	}

	private void OnSignedOut ()
	{
		mIsAuthenticated = false;

		if ( HandleSignOut != null )
		{
			HandleSignOut ();
		}
	}
	
	public void OpenLeaderboard ( string inLeaderboardName, LeaderboardTimeScope inTimeScope )
	{
		if ( ! IsAuthenticated() )
		{
			Authenticate();
		}

		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "OpenLeaderboard : " + inLeaderboardName + " : " + inTimeScope );
		}

		switch ( Application.platform )
		{
		case RuntimePlatform.OSXEditor:

		case RuntimePlatform.IPhonePlayer:

			GameCenterPlatform gc = Social.Active as GameCenterPlatform;
			gc.ShowLeaderboardUI( inLeaderboardName, ( TimeScope ) inTimeScope );
			
			break;
			
		case RuntimePlatform.Android:
			
			PlayGamesPlatform.Instance.ShowLeaderboardUI(inLeaderboardName, ( LeaderboardTimeSpan ) inTimeScope, null/* callback */);
			
			break;
			
		default:
			
			break;
		}
	}

	public void ReportAchievement ( string inId, double inProgress )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "ReportAchievement : " + inId + " : " + inProgress );
		}

		if ( ! IsAuthenticated() )
		{
			Authenticate();
		}
		else
		{
			switch ( Application.platform )
			{
				// ----------------- IOS ----------------- //
			case RuntimePlatform.OSXEditor:
				
			case RuntimePlatform.IPhonePlayer:
				
				// Create the Achievement
				Achievement achievement = new Achievement ( inId, inProgress );
				
				if ( mIsDebug )
				{
					NoDebug.Log ( typeof ( NoGameCenter ), "before ReportProgress with " + inId );
				}
				
				achievement.ReportProgress ( delegate(bool result)
				                        {
					try
					{
						if ( result )
						{
							NoGameCenter.sInstance.OnAchievementReportSucceded ( inId );
						}
						else
						{
							NoGameCenter.sInstance.OnAchievementReportFailed ( inId );
						}
					}
					catch ( System.Exception inException )
					{
						// Should no use NoDebug for safety
						Debug.LogError ( GetType() + ": " + inException.ToString() );
					}
					
					if ( mIsDebug )
					{
						Debug.Log ( "OnAchievementReported:: success is: " + result );
					}
				});

				break;
				// ----------------- IOS ----------------- //

				// ----------------- ANDROID ----------------- //
			case RuntimePlatform.Android:
				
				PlayGamesPlatform.Instance.ReportProgress ( inId, inProgress, delegate ( bool inIsAchieved )
				                                           {
					if ( mIsDebug )
					{
						Debug.Log ( "OnAchievementReported:: success is: " + inId + " : " + inIsAchieved );
					}
					if ( inIsAchieved )
					{
						NoGameCenter.sInstance.OnAchievementReportSuccededAndroid ( inId, inIsAchieved );
					}
					else
					{
						NoGameCenter.sInstance.OnAchievementReportFailedAndroid ( inId, "not reported" );
					}
					
				} );
				
				break;
				// ----------------- ANDROID ----------------- //
				
			default:
				
				Debug.Log ( "Fake::ReportAchievement:" + inId + ": progress:" + inProgress );
				break;
			}
		}
	}

	public void ResetAchievements ()
	{
		if ( IsAuthenticated() )
		{
			switch ( Application.platform )
			{
				// ----------------- IOS ----------------- //
			case RuntimePlatform.OSXEditor:
				
			case RuntimePlatform.IPhonePlayer:
				
				break;
				// ----------------- IOS ----------------- //
				
				// ----------------- ANDROID ----------------- //
			case RuntimePlatform.Android:
                PlayGamesPlatform.Instance.ResetAchievements(delegate(bool result)
                {
					if ( mIsDebug )
					{
						NoDebug.Log ( "NoGameCenter", "OnAchievementsReset:" + result);
					}
				});

				if ( mIsDebug )
				{
					NoDebug.Log ( "NoGameCenter", " ResetAchievements");
				}
				
				break;
				// ----------------- ANDROID ----------------- //
				
			default:
				
				break;
			}
		}
	}

	public void ReportScore ( int inScore, string inLeaderboard )
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "ReportScore:" + inScore + ":" + inLeaderboard );
		}
		
		switch ( Application.platform )
		{
		case RuntimePlatform.OSXEditor:

		case RuntimePlatform.IPhonePlayer:
			
			Social.ReportScore ( inScore, inLeaderboard, delegate(bool result)
			                    {
				if ( mIsDebug )
				{
					NoDebug.Log ( "NoGameCenter", "OnScoreSubmitted: " + result );
				}
			} );

			break;
			
		case RuntimePlatform.Android:
			
			PlayGamesPlatform.Instance.ReportScore ( inScore, inLeaderboard, delegate(bool success) 
			                                        {
				if ( mIsDebug )
				{
					NoDebug.Log ( "NoGameCenter", "Score Reported[" + ( success ? "Succeeded" : "Failed" ) + "]" );
				}
				
			} );
			
			break;
			
		default:

			NoDebug.Log ( "NoGameCenter", "NOTE::FAKE SCORE:" + inLeaderboard + ": score:" + inScore);
			break;
		}
	}

	public void ReportScore ( float inScore, string inLeaderboard )
	{
		ReportScore ( Mathf.FloorToInt ( inScore ), inLeaderboard );
	}

	public void SignOut ()
	{
		if ( mIsDebug )
		{
			NoDebug.Log ( "NoGameCenter", "SignOut" );
		}
		
		switch ( Application.platform )
		{
		case RuntimePlatform.OSXEditor:

		case RuntimePlatform.IPhonePlayer:

			// Fire Event
			OnSignedOut();

			break;
			
		case RuntimePlatform.Android:
			
			PlayGamesPlatform.Activate();
			PlayGamesPlatform.Instance.SignOut();
			
			if ( mIsDebug )
			{
				NoDebug.Log ( "NoGameCenter", "SignOut PlayGamesPlatform.Instance.IsAuthenticated():" + PlayGamesPlatform.Instance.IsAuthenticated());
			}
			
			OnSignedOut();
			
			break;
			
		default:
			
			OnSignedOut();
			
			break;
		}
	}

	public void ShowAchievementsBoard ()
	{
		if ( IsAuthenticated() )
		{
			switch ( Application.platform )
			{
				// ----------------- IOS ----------------- //
			case RuntimePlatform.OSXEditor:
				
			case RuntimePlatform.IPhonePlayer:
				
				((GameCenterPlatform)Social.Active).ShowAchievementsUI();
				
				break;
				// ----------------- IOS ----------------- //
				
				// ----------------- ANDROID ----------------- //
			case RuntimePlatform.Android:
				
                PlayGamesPlatform.Instance.ShowAchievementsUI();
				
				break;
				// ----------------- ANDROID ----------------- //
				
			default:
				
				break;
			}
		}
	}
}
