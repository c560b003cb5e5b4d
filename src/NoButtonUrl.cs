using UnityEngine;
using System.Collections;

[RequireComponent ( typeof ( NoButton ) ) ]
public class NoButtonURL : MonoBehaviour 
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
#if UNITY_ANDROID
            Application.OpenURL("fb://page/" + mUrl);
#else
			Application.OpenURL ( "fb://profile/" + mUrl );
#endif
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
