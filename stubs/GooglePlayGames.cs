// Stands in for Google Play Games (namespaces GooglePlayGames and GooglePlayGames.BasicApi): the
// Android sign-in service for leaderboards and achievements. Nothing goes over the network:
// reports call back with success and print what was reported (achievement reports fail while
// Social.sIsFailing is set), the leaderboard and achievement screens print that they opened. It
// shares the signed-in state of Social.localUser, which is how the game signs in; SignOut clears
// it until the user authenticates again.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The options the service is started with.
    /// </summary>
    public class PlayGamesClientConfiguration
    {
        public readonly bool mIsSavedGamesEnabled;

        private PlayGamesClientConfiguration(bool isSavedGamesEnabled)
        {
            mIsSavedGamesEnabled = isSavedGamesEnabled;
        }

        public class Builder
        {
            private bool mIsSavedGamesEnabled;

            public Builder EnableSavedGames()
            {
                mIsSavedGamesEnabled = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(mIsSavedGamesEnabled);
            }
        }
    }

    /// <summary>
    /// The period of scores a leaderboard screen shows.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily,
        Weekly,
        AllTime
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// The service. Callbacks are called at once, before the calling method returns.
    /// </summary>
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform sInstance;

        private PlayGamesClientConfiguration mConfiguration;

        public static PlayGamesPlatform Instance
        {
            get
            {
                Activate();
                return sInstance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Activate();
            sInstance.mConfiguration = configuration;
        }

        public static void Activate()
        {
            if (sInstance == null)
            {
                sInstance = new PlayGamesPlatform();
                sInstance.mConfiguration = new PlayGamesClientConfiguration.Builder().Build();
            }
        }

        public bool IsAuthenticated()
        {
            return Social.localUser.authenticated;
        }

        public void SignOut()
        {
            LocalUser user = Social.localUser as LocalUser;
            if (user != null)
            {
                user.SignOut();
            }
            Debug.Log("PlayGames: signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("PlayGames: reported score " + score + " to leaderboard " + board);
            callback?.Invoke(true);
        }

        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            Debug.Log("PlayGames: " + (Social.sIsFailing ? "failed to report" : "reported") + " achievement " + id + " at " + progress + "%");
            callback?.Invoke(!Social.sIsFailing);
        }

        public void ResetAchievements(Action<bool> callback)
        {
            Debug.Log("PlayGames: achievements reset");
            callback?.Invoke(true);
        }

        /// <summary>Prints that the screen opened; the callback, when given, is told it closed without error.</summary>
        public void ShowLeaderboardUI(string board, LeaderboardTimeSpan span, Action<bool> callback)
        {
            Debug.Log("PlayGames: leaderboard " + board + " (" + span + ") opened");
            callback?.Invoke(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("PlayGames: achievements opened");
        }
    }
}
