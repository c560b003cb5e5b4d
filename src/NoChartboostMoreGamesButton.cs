/*
 * Opens Chartboost's more-apps page when the attached NoButton triggers, or logs an error if no
 * NoChartboost has set its singleton.
 */
using UnityEngine;

[AddComponentMenu ( "Prisavio/Chartboost/NoChartboostMoreGamesButton" )]
[RequireComponent ( typeof ( NoButton ) )]
public class NoChartboostMoreGamesButton : MonoBehaviour 
{
	// //////////////////////////////////////////////////////////////// //
	// UNITY CALLBACK
	// //////////////////////////////////////////////////////////////// //
	void Awake ()
	{
		NoButton comp = GetComponent <NoButton>();
		comp.HandleButtonTriggered += OnButtonTriggered;
	}

	
	// //////////////////////////////////////////////////////////////// //
	// EVENT HANDLER
	// //////////////////////////////////////////////////////////////// //
	void OnButtonTriggered ()
	{
		// sInstance is read at click time, so NoChartboost may awake after this button.
		if ( NoChartboost.sInstance != null )
		{
			NoChartboost.sInstance.ShowMore ();
		}
		else
		{
			Debug.LogError ( GetType() + ": " + "NoChartboost is not found" );
		}
	}
}
