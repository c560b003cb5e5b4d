/*
 * Loads the scene named mLevel mTriggerDelay seconds after the attached NoButton triggers, first
 * notifying NoConfig when one exists.
 */
using UnityEngine;
using System.Collections;

[RequireComponent ( typeof ( NoButton ) ) ]
public class NoButtonLoadLevel : MonoBehaviour 
{
	// ////////////////////////////////////////////////////// //
	// Fields
	// ////////////////////////////////////////////////////// //
	public string 					mLevel;
	public KeyCode					mDebugKey;
	public float 					mTriggerDelay;


	// ////////////////////////////////////////////////////// //
	// unity call
	// ////////////////////////////////////////////////////// //
	void Awake () 
	{
		NoButton comp = GetComponent<NoButton>();
		comp.HandleButtonTriggered += Button;
	}

	void Button ()
	{
		// NoConfig is told at click time, before the delay starts.
		if ( NoConfig.sInstance != null )
		{
			NoConfig.sInstance.GoToLevel ();
		}

		StartCoroutine ( OnButton () );
	}

	IEnumerator OnButton ()
	{
		// The delay counts scaled time.
		yield return new WaitForSeconds ( mTriggerDelay );

		// ///////////////////////////////// //
		// Load Level
		// ///////////////////////////////// //
		
		// Request to Level Loader
		Application.LoadLevel ( mLevel );
	}
}
