/*
 * Wraps the Chartboost SDK as a scene singleton. It keeps one interstitial cached at mLocation and
 * caches again after each one finishes or fails to cache. It also offers calls to show
 * interstitials, more-apps pages and rewarded videos. SDK callbacks arrive through static events
 * subscribed in Awake and removed in OnDestroy, and completed rewarded videos are forwarded
 * through HandleRewardVideoFinished.
 */
using UnityEngine;
using System;
using ChartboostSDK;

[AddComponentMenu ("Prisavio/Chartboost/NoChartboost")]
public class NoChartboost : MonoBehaviour 
{
	// //////////////////////////////////////////////////////////////// //
	// INTERNAL
	// //////////////////////////////////////////////////////////////// //
	public static NoChartboost	sInstance;
	

	public bool mIsAdsOn = true;
	public bool mIsMoreAppsCached;
	/// <summary>
	/// Tells whether an interstitial for mLocation is ready: set by the cache callback for that
	/// location, and cleared on a cache failure or after one finishes.
	/// </summary>
	public bool mIsInterstitialCached;
	public bool mIsInterstitialShownOnStart = true;
	public int mRequestCount;
	/// <summary>
	/// Kept as a name and turned back into a location with CBLocation.locationFromName on each
	/// call.
	/// </summary>
	public string mLocation = CBLocation.Default.ToString();

	public string mAppId;
	public string mAppIdAndroid;
	public string mAppSignature;
	public string mAppSignatureAndroid;

	public event Action<int> HandleRewardVideoFinished;
	
	
	// //////////////////////////////////////////////////////////////// //
	// UNITY CALLBACK
	// //////////////////////////////////////////////////////////////// //
	void Awake ()
	{
		// The last instance to awake becomes sInstance.
		sInstance = this;

		Chartboost.didCacheInterstitial += OnInterstitialCached;
		Chartboost.didFailToCacheInterstitial += OnInterstitialCacheFailed;
		Chartboost.didFinishInterstitial += OnInterstitialFinished;
		Chartboost.didCompleteRewardedVideo += OnRewardVideoCompleted;

		// Caching starts at once so that an interstitial can be ready for the first show.
		CacheInterstitial ();
	}

	void OnDestroy ()
	{
		// The SDK events are static, so without this removal they would keep calling a destroyed
		// component.
		Chartboost.didCacheInterstitial -= OnInterstitialCached;
		Chartboost.didFailToCacheInterstitial -= OnInterstitialCacheFailed;
		Chartboost.didFinishInterstitial -= OnInterstitialFinished;
		Chartboost.didCompleteRewardedVideo -= OnRewardVideoCompleted;
	}

	void OnInterstitialCached ( string inLocation )
	{
		NoDebug.Log ( GetType(), "OnInterstitialCached(" + inLocation + ")" );

		// Cache callbacks for other locations leave the flag unchanged.
		if ( inLocation == mLocation )
		{
			mIsInterstitialCached = true;
		}
		else
		{
			NoDebug.Log ( GetType(), "location doesn't match" );
		}
	}

	void OnInterstitialCacheFailed ( string inLocation, string inError )
	{
		NoDebug.Log ( GetType(), "OnInterstitialCacheFailed ( " + inLocation + ", " + inError + " )" );

		mIsInterstitialCached = false;
		// Invoke finds the method by name, so renaming CacheInterstitial stops the retry without
		// any error; failures retry every 3 seconds with no limit.
		Invoke ( "CacheInterstitial", 3 );
	}

	void OnInterstitialFinished ( string inLocation, string inString1 )
	{
		// Only mLocation re-arms caching; other locations just log a warning.
		if ( inLocation == mLocation )
		{
			// Clear
			mIsInterstitialShownOnStart = false;

			// Cache Another After 1 second
			mIsInterstitialCached = false;
			Invoke ( "CacheInterstitial", 1 );
		}
		else
		{
			Debug.LogWarning ( GetType() + ": " + "Unknown location for interstial : " + inLocation );
		}
	}

	void OnRewardVideoCompleted ( int inAmount )
	{
		NoDebug.Log ( GetType(), "OnRewardVideoCompleted ( " + inAmount + " )" );

		// Raise the event
		if ( HandleRewardVideoFinished != null )
		{
			// inAmount is passed on exactly as the SDK reports it.
			HandleRewardVideoFinished ( inAmount );
		}
	}

	
	// //////////////////////////////////////////////////////////////// //
	// SHORTCUT
	// //////////////////////////////////////////////////////////////// //

	void CacheInterstitial ()
	{
		Chartboost.cacheInterstitial ( CBLocation.locationFromName ( mLocation ) );
	}

	public void ShowInterstitial ()
	{
		// Shows at mLocation, the location that is kept cached.
		ShowInterstitial ( mLocation );
	}


	public void ShowInterstitial ( string inLocation )
	{
		NoDebug.Log ( GetType(), "ShowInterstitial ( " + inLocation + " )" );

		Chartboost.showInterstitial ( CBLocation.locationFromName ( inLocation ) );
	}

	public void ShowMore ()
	{
		NoDebug.Log ( GetType(), "ShowMore" );

		// More-apps and rewarded video use the default location, not mLocation.
		Chartboost.showMoreApps ( CBLocation.Default );
	}

	public void ShowRewardVideo()
	{
		NoDebug.Log ( GetType(), "ShowRewardVideo" );

		Chartboost.showRewardedVideo ( CBLocation.Default );
	}
}
