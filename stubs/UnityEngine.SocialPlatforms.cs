// Stands in for Unity's social API (UnityEngine.Social and the namespaces UnityEngine.SocialPlatforms,
// .GameCenter and .Impl): the sign-in service for leaderboards and achievements, here Game Center's.
// Nothing goes over the network: authentication succeeds, reports call back with success and print
// what was reported, the leaderboard and achievement screens print that they opened. A test may set
// Social.sIsFailing to have sign-in and achievement reports fail.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace UnityEngine
{
    /// <summary>
    /// The entry point to the active social platform.
    /// </summary>
    public static class Social
    {
        private static ISocialPlatform sActive = new GameCenterPlatform();

        /// <summary>While set, sign-in is declined and achievement reports call back false.</summary>
        public static bool sIsFailing;

        /// <summary>Signs out, for a fresh engine.</summary>
        internal static void Reset() { sActive = new GameCenterPlatform(); sIsFailing = false; }

        public static ISocialPlatform Active
        {
            get { return sActive; }
        }

        public static ILocalUser localUser
        {
            get { return sActive.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            sActive.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// The player signed in on this device.
    /// </summary>
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// A service that signs the player in and keeps scores.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);
    }

    /// <summary>
    /// The period of scores a leaderboard screen shows.
    /// </summary>
    public enum TimeScope
    {
        Today,
        Week,
        AllTime
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>
    /// The local player: signing in always succeeds; signing out lasts until the next Authenticate.
    /// </summary>
    public class LocalUser : ILocalUser
    {
        private bool mIsAuthenticated;

        public bool authenticated
        {
            get { return mIsAuthenticated; }
        }

        /// <summary>Signs in and calls back true at once, or false when Social.sIsFailing.</summary>
        public void Authenticate(Action<bool> callback)
        {
            mIsAuthenticated = !Social.sIsFailing;
            Debug.Log(mIsAuthenticated ? "Social: signed in" : "Social: sign-in declined");
            callback?.Invoke(mIsAuthenticated);
        }

        internal void SignOut()
        {
            mIsAuthenticated = false;
        }
    }

    /// <summary>
    /// An achievement and how far it has been reached, in percent.
    /// </summary>
    public class Achievement
    {
        private readonly string mId;
        private readonly double mPercent;

        public Achievement(string id, double percent)
        {
            mId = id;
            mPercent = percent;
        }

        /// <summary>Prints the report and calls back at once: true, or false when Social.sIsFailing.</summary>
        public void ReportProgress(Action<bool> callback)
        {
            Debug.Log("GameCenter: " + (Social.sIsFailing ? "failed to report" : "reported") + " achievement " + mId + " at " + mPercent + "%");
            callback?.Invoke(!Social.sIsFailing);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>
    /// Game Center, the platform Social.Active returns.
    /// </summary>
    public class GameCenterPlatform : ISocialPlatform
    {
        private readonly Impl.LocalUser mLocalUser = new Impl.LocalUser();

        public ILocalUser localUser
        {
            get { return mLocalUser; }
        }

        /// <summary>Prints the report and calls back true at once.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("GameCenter: reported score " + score + " to leaderboard " + board);
            callback?.Invoke(true);
        }

        public void ShowLeaderboardUI(string board, TimeScope scope)
        {
            Debug.Log("GameCenter: leaderboard " + board + " (" + scope + ") opened");
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("GameCenter: achievements opened");
        }
    }
}
