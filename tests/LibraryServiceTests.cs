/*
 * Tests the No* library's service components: stats kept in PlayerPrefs, sign-in and reports
 * through Social, achievements, Chartboost ads and the review prompt. Each test builds the
 * components, runs frames and reads logged lines, PlayerPrefs and raised events. Platform chooses
 * which service a report goes through. Social.sIsFailing and Chartboost.sFailCache make sign-in,
 * reports or caching fail. Engine.Reset followed by a new Build plays a later launch, which reads
 * back what the earlier one stored.
 */
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;
using Xunit;

// The No* library's stats, sign-in, achievements, ads and review prompt.
public class LibraryServiceTests : LibraryTest
{
    /// <summary>
    /// Builds one NoStats object with one stat of each kind, keyed b, i, f and s. Only the int stat
    /// gets an initial value, 3.
    /// </summary>
    private static void Stats(bool isEncrypted = false) => Build(() =>
    {
        GameObject g = Go("NoStats");
        g.AddComponent<NoStats>();
        var (b, i, f, s) = (g.AddComponent<NoStatBool>(), g.AddComponent<NoStatInt>(), g.AddComponent<NoStatFloat>(), g.AddComponent<NoStatString>());
        (b.mKey, i.mKey, f.mKey, s.mKey, i.mInitialInt) = ("b", "i", "f", "s", 3);
        b.mIsEncrypted = i.mIsEncrypted = f.mIsEncrypted = s.mIsEncrypted = isEncrypted;
    });

    [Fact]
    public void StatsSurviveANewSceneAndAreFoundByKey()
    {
        Stats();
        Step();
        Find<NoStatBool>().SetStat(true);
        Find<NoStatFloat>().SetStat(1.5f);
        Find<NoStatString>().SetStat("hi");
        // After the reset, the rebuilt stats load their values back from PlayerPrefs by key.
        Engine.Reset();
        Stats();
        Assert.True(Find<NoStatBool>().value);
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("f"));
        Assert.Equal("hi", PlayerPrefs.GetString("s"));
        // GetStat matches both key and type: f finds the float stat, while b belongs to a bool and
        // yields null.
        Assert.Same(Find<NoStatFloat>(), NoStats.sInstance.GetStat<NoStatFloat>("f"));
        Assert.Null(NoStats.sInstance.GetStat<NoStatFloat>("b"));
    }

    [Fact]
    public void StatRaisesChangeOrSaveAndInitTakesTheOverriddenInitial()
    {
        Stats();
        NoStatInt stat = Find<NoStatInt>();
        Assert.Equal(3, stat.value);
        List<int> changed = new(), saved = new();
        stat.HandleStatChanged += changed.Add;
        stat.HandleSaveStat += saved.Add;
        // Plain SetStat raises only HandleStatChanged.
        stat.SetStat(5);
        // Passing true raises only HandleSaveStat.
        stat.SetStat(6, true);
        // Passing false raises neither event, yet 7 is still written under "i".
        stat.SetStat(7, false);
        Assert.Equal(7, PlayerPrefs.GetInt("i"));
        stat.OverrideInitial(9);
        // Init after OverrideInitial(9) raises both events with 9 and sets the value to 9.
        stat.Init();
        Assert.Equal(new[] { 5, 9 }, changed);
        Assert.Equal(new[] { 6, 9 }, saved);
        Assert.Equal(9, stat.value);
        // Reset removes the key from PlayerPrefs.
        stat.Reset();
        Assert.False(PlayerPrefs.HasKey("i"));
    }

    [Fact]
    public void EncryptedStatsStoreNumbersInPlaceOfTheirValuesAndReadThemBack()
    {
        Stats(true);
        Step();
        // Setting value directly also stores it, since "b" is then checked like the others.
        Find<NoStatBool>().value = true;
        Find<NoStatInt>().SetStat(-7);
        Find<NoStatFloat>().SetStat(-1.5f);
        Find<NoStatString>().SetStat("7up");
        foreach (string key in new[] { "b", "i", "f", "s" })
            Assert.Matches(@"^\d+(\|\d+)*$", PlayerPrefs.GetString(key));
        Engine.Reset();
        Stats(true);
        // The float and string stats are read through their private mFloat and mString fields by
        // reflection.
        object Value(Component stat, string field) => stat.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(stat);
        Assert.True(Find<NoStatBool>().value);
        Assert.Equal(-7, Find<NoStatInt>().value);
        Assert.Equal(-1.5f, Value(Find<NoStatFloat>(), "mFloat"));
        Assert.Equal("7up", Value(Find<NoStatString>(), "mString"));
    }

    [Theory]
    [InlineData("IPhonePlayer", "GameCenter", "Week")]
    [InlineData("Android", "PlayGames", "Weekly")]
    [InlineData("LinuxPlayer", null, null)]
    public void GameCenterSignsInReportsAndOpensBoardsOnEachPlatform(string platform, string service, string span)
    {
        Platform(platform);
        Build(() => Go("NoGameCenter").AddComponent<NoGameCenter>());
        NoGameCenter gc = NoGameCenter.sInstance;
        // Social's local user calls back at once, so sign-in has already finished by the time
        // Build returns.
        Assert.True(gc.IsAuthenticated());
        string reported = null;
        bool isSignedOut = false;
        gc.HandleAchievementReportSucceeded += id => reported = id;
        gc.HandleSignOut += () => isSignedOut = true;
        gc.ReportAchievement("a", 50);
        // 5.7 is logged as 5 on every platform, so the reported score is cut down to a whole
        // number, not rounded.
        gc.ReportScore(5.7f, "b");
        gc.OpenLeaderboard("b", LeaderboardTimeScope.Week);
        gc.ShowAchievementsBoard();
        // Without a service there are only log lines: nothing opens and no success is raised.
        foreach (string line in service == null ? new[] { "Fake::ReportAchievement:a: progress:50", "ERR NoGameCenter NOTE::FAKE SCORE:b: score:5" }
            : new[] { "reported achievement a at 50%", "reported score 5 to leaderboard b", $"leaderboard b ({span}) opened", "achievements opened" })
            Assert.Contains((service == null ? "" : service + ": ") + line, Debug.Lines);
        // Two screens open, the leaderboard and the achievements board.
        Assert.Equal(service == null ? 0 : 2, Logged("opened"));
        Assert.Equal(service == null ? null : "a", reported);
        gc.SignOut();
        Assert.True(isSignedOut);
        Assert.False(gc.IsAuthenticated());
        // After SignOut, a report signs the player in again but is not itself reported: no line
        // mentions achievement c.
        gc.ReportAchievement("c", 10);
        Assert.True(gc.IsAuthenticated());
        Assert.Equal(0, Logged("achievement c"));
    }

    /// <summary>
    /// Flags live under NoAchievement_&lt;id&gt;_&lt;flag&gt;, and GetInt reads a missing one as 0.
    /// </summary>
    private static int Stored(string id, string flag) => PlayerPrefs.GetInt("NoAchievement_" + id + "_" + flag);

    [Fact]
    public void AchievementIsStoredAndReportedProgressiveOnlyAtAHundred()
    {
        Platform("IPhonePlayer");
        Build(() =>
        {
            Go("NoGameCenter").AddComponent<NoGameCenter>();
            Go("A").AddComponent<NoAchievement>().mID = "a";
            NoAchievement p = Go("P").AddComponent<NoAchievement>();
            (p.mID, p.mIsProgressive) = ("p", true);
        });
        // An achievement that is not progressive counts as achieved and reported even at 50.
        NoAchievement.ReportProgress("a", 50);
        Once("GameCenter: reported achievement a at 50%");
        Assert.Equal(1, Stored("a", "Achieved"));
        Assert.Equal(1, Stored("a", "Reported"));
        // A progressive achievement reports its 50 but is not marked achieved below the end.
        NoAchievement.ReportProgress("p", 50);
        Once("GameCenter: reported achievement p at 50%");
        Assert.Equal(0, Stored("p", "Achieved"));
        // With no percent, p is reported at a value starting with 99.9 and then counts as
        // achieved.
        NoAchievement.ReportProgress("p");
        Once("GameCenter: reported achievement p at 99.9");
        Assert.Equal(1, Stored("p", "Achieved"));
    }

    [Fact]
    public void OnlyAnEarnedUnreportedAchievementIsReportedAgainAtSignIn()
    {
        Platform("IPhonePlayer");
        // e is achieved but not reported, r is both, and u is neither.
        PlayerPrefs.SetInt("NoAchievement_e_Achieved", 1);
        PlayerPrefs.SetInt("NoAchievement_r_Achieved", 1);
        PlayerPrefs.SetInt("NoAchievement_r_Reported", 1);
        Build(() =>
        {
            Go("NoGameCenter").AddComponent<NoGameCenter>();
            foreach (string id in new[] { "e", "r", "u" }) Go(id).AddComponent<NoAchievement>().mID = id;
        });
        // The first frame re-reports only e, at 100%.
        Step();
        Assert.Equal(1, Logged("GameCenter: reported achievement"));
        Once("GameCenter: reported achievement e at 100%");
        NoAchievement.ReportProgress("u");
        // The second sign-in re-reports nothing, because e and u are both marked reported by now,
        // so the count stays at 2.
        NoGameCenter.sInstance.Authenticate();
        Assert.Equal(2, Logged("GameCenter: reported achievement"));
    }

    [Fact]
    public void SignInReportsProgressMadeWhileSignedOutAndACompletionAfterAPartialReport()
    {
        Platform("IPhonePlayer");
        Build(() => { Go("NoGameCenter").AddComponent<NoGameCenter>(); NoAchievement p = Go("P").AddComponent<NoAchievement>(); (p.mID, p.mIsProgressive) = ("p", true); });
        NoGameCenter gc = NoGameCenter.sInstance;
        // Progress made while signed out shows up in the log only after the next sign-in.
        gc.SignOut();
        NoAchievement.ReportProgress("p", 50);
        gc.Authenticate();
        Once("GameCenter: reported achievement p at 50%");
        gc.SignOut();
        // After the earlier 50% report, a completion made while signed out is sent as 100% at the
        // next sign-in.
        NoAchievement.ReportProgress("p");
        gc.Authenticate();
        Once("GameCenter: reported achievement p at 100%");
    }

    [Fact]
    public void AndroidAchievementIsRetriedByItsAndroidIdAndADestroyedOneHearsNoSignIn()
    {
        // On Android the report goes out under mAndroidID, E, while the stored flag keeps the id
        // e.
        Platform("Android");
        PlayerPrefs.SetInt("NoAchievement_e_Achieved", 1);
        Build(() =>
        {
            Go("NoGameCenter").AddComponent<NoGameCenter>();
            foreach (string id in new[] { "a", "e" }) { NoAchievement a = Go(id).AddComponent<NoAchievement>(); (a.mID, a.mAndroidID) = (id, id.ToUpper()); }
        });
        Step();
        Once("PlayGames: reported achievement E at 100%");
        Assert.Equal(1, Stored("e", "Reported"));
        NoAchievement.ReportProgress("a");
        NoAchievement.ReportProgress("a");
        // The three lines are counted after a's object is destroyed and sign-in runs again, so
        // that sign-in must add nothing for a.
        Object.Destroy(GameObject.Find("a"));
        Step();
        NoGameCenter.sInstance.Authenticate();
        Assert.Equal(3, Logged("PlayGames: reported achievement"));
    }

    [Theory]
    [InlineData("IPhonePlayer", "GameCenter")]
    [InlineData("Android", "PlayGames")]
    public void FailedSignInIsNotRetriedAndAFailedReportIsNoSuccess(string platform, string service)
    {
        Platform(platform);
        // While failing, sign-in during Build is declined. Once checks that it is declined a
        // single time and not retried.
        Social.sIsFailing = true;
        Build(() => Go("NoGameCenter").AddComponent<NoGameCenter>());
        NoGameCenter gc = NoGameCenter.sInstance;
        Assert.False(gc.IsAuthenticated());
        Once("Social: sign-in declined");
        // The Android failure message leaves the player signed out.
        gc.SendMessage("OnAuthenticatedFailedAndroid", "cancelled");
        Assert.False(gc.IsAuthenticated());
        Social.sIsFailing = false;
        // Sign-in succeeds with failing off. Failing is then turned back on, so only the report
        // fails.
        gc.Authenticate();
        Social.sIsFailing = true;
        bool isSucceeded = false;
        gc.HandleAchievementReportSucceeded += id => isSucceeded = true;
        // The failed report is logged, but HandleAchievementReportSucceeded stays silent.
        gc.ReportAchievement("a", 50);
        Once(service + ": failed to report achievement a at 50%");
        Assert.False(isSucceeded);
    }

    [Fact]
    public void FailedAchievementReportClearsItsAchievedFlag()
    {
        PlayerPrefs.SetInt("NoAchievement_a_Achieved", 1);
        Build(() => { Go("NoGameCenter").AddComponent<NoGameCenter>(); Go("A").AddComponent<NoAchievement>().mID = "a"; });
        Step();
        GameObject gc = NoGameCenter.sInstance.gameObject;
        // A failure for another id leaves a's Achieved flag at 1.
        gc.SendMessage("OnAchievementReportFailed", "b");
        Assert.Equal(1, Stored("a", "Achieved"));
        // A failure for a clears its Achieved flag and logs HandledAchievementReportFailed.
        gc.SendMessage("OnAchievementReportFailed", "a");
        Assert.Equal(0, Stored("a", "Achieved"));
        Once("HandledAchievementReportFailed");
        // After that failure, the success message still leaves Reported at 0.
        gc.SendMessage("OnAchievementReportSucceded", "a");
        Assert.Equal(0, Stored("a", "Reported"));
    }

    [Fact]
    public void ChartboostCachesRetriesRecachesAndRelaysRewards()
    {
        // Caching fails during Build, and sFailCache is cleared right after it. The test expects
        // the interstitial to be cached only between step 140 and step 160.
        Chartboost.sFailCache = true;
        Build(() => Go("NoChartboost").AddComponent<NoChartboost>());
        NoChartboost cb = NoChartboost.sInstance;
        Chartboost.sFailCache = false;
        Step(140);
        Assert.False(cb.mIsInterstitialCached);
        Step(20);
        Assert.True(cb.mIsInterstitialCached);
        // Showing uses up the cached interstitial and clears mIsInterstitialShownOnStart, and a
        // new one is cached within 55 steps.
        cb.ShowInterstitial();
        Once("Chartboost: interstitial shown at Default");
        Assert.False(cb.mIsInterstitialCached || cb.mIsInterstitialShownOnStart);
        Step(55);
        Assert.True(cb.mIsInterstitialCached);
        int reward = 0;
        cb.HandleRewardVideoFinished += amount => reward += amount;
        cb.ShowRewardVideo();
        // The reward must come to exactly 1 over both shows, one of which happens after the
        // NoChartboost object is gone.
        Object.Destroy(cb.gameObject);
        Step();
        Chartboost.showRewardedVideo(CBLocation.Default);
        Assert.Equal(1, reward);
    }

    [Fact]
    public void ReviewShowsFromTheNthLaunchUntilAccepted()
    {
        NoReview r = null;
        // Each Launch resets the engine, rebuilds the prompt with its launch-count and reviewed
        // stats and runs one frame. It returns whether the prompt is showing, with
        // mApplicationLaunchCount set to 2.
        bool Launch()
        {
            Engine.Reset();
            Build(() =>
            {
                Go("NoGameManager").AddComponent<NoGameManager>();
                ScreenCamera();
                GameObject stats = Go("NoStats"), go = Go("Review");
                stats.AddComponent<NoStats>();
                go.AddComponent<CanvasGroup>();
                r = go.AddComponent<NoReview>();
                (r.mLaunchCountStat, r.mIsReviewedStat) = (stats.AddComponent<NoStatInt>(), stats.AddComponent<NoStatBool>());
                (r.mLaunchCountStat.mKey, r.mIsReviewedStat.mKey, r.mApplicationLaunchCount, r.mAppId) = ("launches", "reviewed", 2, "42");
                (r.mAcceptButton, r.mDeclineButton) = (Btn("Accept", go.transform), Btn("Decline", go.transform));
            });
            Step();
            return r.gameObject.activeSelf;
        }
        // The first launch is below the count, so nothing shows. The second launch reaches it and
        // the prompt shows.
        Assert.False(Launch());
        Assert.True(Launch());
        // Decline hides the prompt for this launch only, so the third launch shows it again.
        r.mDeclineButton.TriggerManually();
        Step(30);
        Assert.False(r.gameObject.activeSelf);
        Assert.True(Launch());
        // Accept opens the store page for app 42 and records the review, so the fourth launch
        // shows nothing.
        r.mAcceptButton.TriggerManually();
        Once("OpenURL: https://itunes.apple.com/app/id42?ls=1&mt=8");
        Step(30);
        Assert.False(r.gameObject.activeSelf);
        Assert.False(Launch());
    }
}
