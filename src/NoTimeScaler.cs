/*
 * Ramps Time.timeScale linearly from mStart to mEnd over mDuration real seconds in a coroutine,
 * then sets the end scale once the ramp finishes or is stopped.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu ( "Prisavio/Gameplay/NoTimeScaler" ) ]
public class NoTimeScaler : MonoBehaviour 
{
	// /////////////////////////////////////////////////////////////////////// //
	// Fields
	// /////////////////////////////////////////////////////////////////////// //
	public bool mIsRunning;
	public float mStart;
	public float mEnd;
	public float mDuration;
	/// <summary>
	/// Real seconds elapsed in the current ramp.
	/// </summary>
	public float mTime;
	private Coroutine mRamp;


	// /////////////////////////////////////////////////////////////////////// //
	// Property
	// /////////////////////////////////////////////////////////////////////// //
	public float startScale { set {mStart = value;} }
	public float endScale { set {mEnd = value;} }
	public float duration { set {mDuration = value;} }


	// /////////////////////////////////////////////////////////////////////// //
	// AwakeAllThings
	// /////////////////////////////////////////////////////////////////////// //
	void Awake ()
	{
	}

	
	// /////////////////////////////////////////////////////////////////////// //
	// External Interface
	// /////////////////////////////////////////////////////////////////////// //
	public void StartScaling ( float inStartTimeScale, float inEndTimeScale, float inDuration )
	{
		mStart = inStartTimeScale;
		mEnd = inEndTimeScale;
		mDuration = inDuration;

		mIsRunning = true;
		// Restarting resets elapsed time and stops the earlier ramp, so one drives the scale.
		mTime = 0;

		if ( mRamp != null )
		{
			StopCoroutine ( mRamp );
		}
		mRamp = StartCoroutine ( _OnUpdate () );
		
	}
	
	public void StartScaling ()
	{
		// Reuses the stored values, so it restarts the same ramp from its beginning.
		StartScaling ( mStart, mEnd, mDuration );
	}

	/// <summary>
	/// The loop exits on its next check and still snaps the scale to mEnd, so stopping ends the
	/// ramp early rather than freezing the scale where it is.
	/// </summary>
	public void Stop ()
	{
		mIsRunning = false;
	}

	// /////////////////////////////////////////////////////////////////////// //
	// Coroutine
	// /////////////////////////////////////////////////////////////////////// //
	IEnumerator _OnUpdate ()
	{
		// With start 1, end 0.2 and duration 2, the scale is 0.6 after one real second. A duration
		// of zero or less skips the loop and sets mEnd at once.
		while ( mTime < mDuration && mIsRunning )
		{
			// Update the scale
			Time.timeScale = mStart + ( ( mEnd - mStart ) * ( mTime / mDuration ) );
			
			// add real time, which a scale of zero does not stop
			mTime += Time.unscaledDeltaTime;

			yield return null;
		}

		// Fix end scale
		Time.timeScale = mEnd;
	}
}
