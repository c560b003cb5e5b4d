/*
 * Marked obsolete as an error, so any code naming this type fails to compile. It shows more apps
 * mTriggerDelay seconds after the button triggers, like NoButtonMoreGames apart from the delay.
 */
using UnityEngine;
using System.Collections;

[RequireComponent ( typeof ( NoButton ) ) ]
[AddComponentMenu ( "Prisavio/Gui/NoMoreGames")]
[System.Obsolete ( "Please use NoButtonMoreGames", true ) ]
public class NoMoreGames : MonoBehaviour 
{
	// ////////////////////////////////////////////////////// //
	// Fields
	// ////////////////////////////////////////////////////// //
	public float mTriggerDelay;



	// ////////////////////////////////////////////////////// //
	// unity call
	// ////////////////////////////////////////////////////// //
	void Start () 
	{
		GetComponent<NoButton>().HandleButtonTriggered += Button;
	}

	void Button ()
	{
		StartCoroutine ( OnButton () );
	}

	IEnumerator OnButton ()
	{
		// ///////////////////////////////// //
		// Wait
		// ///////////////////////////////// //
		
		yield return new WaitForSeconds ( mTriggerDelay );

		NoUrl.ShowMoreApps();
	}
}
