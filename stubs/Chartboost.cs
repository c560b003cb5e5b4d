// Stands in for the Chartboost SDK (namespace ChartboostSDK): the ad service the game calls to
// cache and show interstitials, the more-apps screen and rewarded videos. No ads are fetched or
// drawn: caching calls back that the ad is cached, a shown interstitial prints a line and calls
// back that it was dismissed, more apps prints, and a rewarded video calls back that it completed.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// A named place in the game where an ad may be shown.
    /// </summary>
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string mName;

        private CBLocation(string name)
        {
            mName = name;
        }

        public static CBLocation locationFromName(string name)
        {
            return name == Default.mName ? Default : new CBLocation(name);
        }

        public override string ToString()
        {
            return mName;
        }
    }

    /// <summary>
    /// The ad service. Callbacks are raised at once, before the calling method returns.
    /// </summary>
    public static class Chartboost
    {
        /// <summary>Raised with the location's name when an interstitial has been cached.</summary>
        public static event Action<string> didCacheInterstitial;

        /// <summary>Raised with the location's name and an error text when caching failed.</summary>
        public static event Action<string, string> didFailToCacheInterstitial;

        /// <summary>Raised with the location's name and "dismissed" when a shown interstitial is closed.</summary>
        public static event Action<string, string> didFinishInterstitial;

        /// <summary>Raised with the reward amount when a rewarded video has been watched to the end.</summary>
        public static event Action<int> didCompleteRewardedVideo;

        /// <summary>While set, cacheInterstitial raises didFailToCacheInterstitial instead of didCacheInterstitial.</summary>
        public static bool sFailCache;

        /// <summary>The amount a completed rewarded video grants.</summary>
        private const int kRewardAmount = 1;

        /// <summary>Forgets every listener and the failure flag, for a fresh engine.</summary>
        internal static void Reset()
        {
            didCacheInterstitial = null;
            didFailToCacheInterstitial = null;
            didFinishInterstitial = null;
            didCompleteRewardedVideo = null;
            sFailCache = false;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            string name = location.ToString();

            if (sFailCache)
            {
                didFailToCacheInterstitial?.Invoke(name, "no ad available");
            }
            else
            {
                didCacheInterstitial?.Invoke(name);
            }
        }

        public static void showInterstitial(CBLocation location)
        {
            string name = location.ToString();

            Debug.Log("Chartboost: interstitial shown at " + name);
            didFinishInterstitial?.Invoke(name, "dismissed");
        }

        public static void showMoreApps(CBLocation location)
        {
            Debug.Log("Chartboost: more apps shown at " + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: rewarded video shown at " + location);
            didCompleteRewardedVideo?.Invoke(kRewardAmount);
        }
    }
}
