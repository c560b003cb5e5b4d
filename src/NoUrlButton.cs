/*
 * Opens mUrl one frame after the attached NoButton triggers, as a Facebook profile or a Twitter
 * screen name when those flags are set, otherwise as given, and records that the app was left.
 */
using UnityEngine;
using System.Collections;

[RequireComponent ( typeof ( NoButton ) ) ]
[AddComponentMenu ( "Prisavio/Gui/NoUrlButton" ) ]
public class NoUrlButton : MonoBehaviour 
{
	public string mUrl;
	public bool mIsFacebook, mIsTwitter, mIsGoogle;

	private bool mIsAppLeft;

	void Awake ()
	{
		GetComponent<NoButton>().HandleButtonTriggered += OnButtonTriggered;
	}

	void OnButtonTriggered ()
	{
		StartCoroutine ( OnEvent () );
	}

	IEnumerator OnEvent ()
	{
		yield return null;

		if ( mIsFacebook )
		{
			Application.OpenURL ( "fb://profile/" + mUrl );
		}
		else if (mIsTwitter)
		{
			Application.OpenURL ( "twitter:///user?screen_name=" + mUrl );
		}
		else
		{
			Application.OpenURL ( mUrl );
		}

		mIsAppLeft = true;
	}

	void OnApplicationPause ( bool inIsPause )
	{
		if ( mIsAppLeft && ! inIsPause )
		{
			YieldingIgnoreTimeScale.WaitForSeconds ( 1, delegate() {
			} );
		}
	}
}
