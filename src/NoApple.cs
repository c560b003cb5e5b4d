/*
 * On start, applies the screen sleep setting and the target frame rate; it also offers a static
 * call that opens an app's store page by numeric id.
 */
using UnityEngine;

[AddComponentMenu ( "Prisavio/Apple/NoApple" )]
public class NoApple : MonoBehaviour
{
	public bool mIsSleep = true;
	public int mTargetFrameRate = 60;

	public static void OpenAppStore ( int inID )
	{
		Application.OpenURL ( "itms-apps://itunes.apple.com/app/id" + inID );
	}

	void Start ()
	{
		Screen.sleepTimeout = mIsSleep ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep;
		Application.targetFrameRate = mTargetFrameRate;
	}
}
