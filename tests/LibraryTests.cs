/*
 * Tests for the No* button library, built on a shared base that makes buttons, cameras and
 * platform settings without loading the game's scene. MakeButton builds a NoButton with five child
 * displays, plus a NoGameManager if none exists yet, and steps one frame before returning it. Each
 * test then drives the button directly, through manual triggers, game messages or simulated mouse
 * clicks. It checks the events raised, which display renderers are enabled, PlayerPrefs values and
 * lines in the debug log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Builders shared by the library's tests.
public abstract class LibraryTest : SceneTest
{
    /// <summary>
    /// Advances the engine by the given number of frames; timed behaviour in these tests is counted
    /// in these steps.
    /// </summary>
    protected static void Step(int frames = 1) => Engine.Step(frames);

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    protected static GameObject Go(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Each display is a child object carrying a MeshRenderer, so On can read the renderer's
    /// enabled flag through the NoToggleRenderer.
    /// </summary>
    private static NoToggleRenderer Display(string name, Transform parent)
    {
        GameObject go = Go(name, parent);
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<NoToggleRenderer>();
    }

    /// <summary>
    /// The five displays are children of the button's own transform, so moving or scaling the
    /// button carries them along.
    /// </summary>
    protected static NoButton Btn(string name, Transform parent = null)
    {
        NoButton b = Go(name, parent).AddComponent<NoButton>();
        Transform t = b.transform;
        (b.mOnDisplay, b.mOffDisplay, b.mOverDisplay) = (Display("On", t), Display("Off", t), Display("Over", t));
        (b.mDownDisplay, b.mDisabledDisplay) = (Display("Down", t), Display("Disabled", t));
        return b;
    }

    // A button beside the NoGameManager it listens to, with what add puts on its object.
    internal static NoButton MakeButton(string name = "Button", Action<GameObject> add = null)
    {
        // Assigned inside the builder lambda, so it is only set once Build has run it.
        NoButton button = null;
        Build(() =>
        {
            // Only one manager is created, so several MakeButton calls in one test share the same
            // NoGameManager.sInstance.
            if (NoGameManager.sInstance == null) Go("NoGameManager").AddComponent<NoGameManager>();
            button = Btn(name);
            add?.Invoke(button.gameObject);
        });
        // One frame passes before the button is handed back, so the test starts from a button that
        // has already been stepped once.
        Step();
        return button;
    }

    protected static NoScreenSpaceCamera ScreenCamera()
    {
        // The Camera is added before NoScreenSpaceCamera, so the camera component is already on
        // the object when the wrapper is added.
        GameObject go = Go("Camera");
        go.AddComponent<Camera>();
        return go.AddComponent<NoScreenSpaceCamera>();
    }

    /// <summary>
    /// The SceneTest constructor clears this variable for every test, so a platform set here lasts
    /// only for the current test.
    /// </summary>
    protected static void Platform(string name)
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", name);
        // The engine is reset after the variable changes, so the new platform is in effect;
        // anything built before this call is gone.
        Engine.Reset();
    }

    // Sets a serialized private field, as a scene file would.
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Reads the Renderer on the component's own object, so it only works for components that sit
    /// beside one, such as the displays.
    /// </summary>
    protected static bool On(Component c) => c.GetComponent<Renderer>().enabled;

    /// <summary>
    /// Exactly one log line must contain the text; none, or a repeat, fails the test.
    /// </summary>
    protected static void Once(string line) => Assert.Equal(1, Logged(line));
}

// The No* library's buttons.
public class LibraryTests : LibraryTest
{
    /// <summary>
    /// The second Build starts a fresh scene after the reset, so the value can only come back
    /// through the prefs file at PLAYERPREFS_PATH.
    /// </summary>
    [Fact]
    public void StatIntSurvivesANewSceneThroughThePrefsFile()
    {
        void Scene() => Build(() => { Go("NoStats").AddComponent<NoStats>(); Go("Best").AddComponent<NoStatInt>().mKey = "best"; });
        Scene();
        Step();
        Find<NoStatInt>().SetStat(42);
        Engine.Reset();
        Scene();
        Assert.Equal(42, PlayerPrefs.GetInt("best"));
    }

    /// <summary>
    /// With a 0.1 second delay, the test expects no trigger after four frames and exactly one on
    /// the fifth.
    /// </summary>
    [Fact]
    public void DelayedButtonFiresOnlyAfterItsDelay()
    {
        NoButton button = MakeButton();
        button.mDelay = 0.1f;
        int count = 0;
        button.HandleButtonTriggered += () => ++count;
        button.TriggerManually();
        Step(4);
        Assert.Equal(0, count);
        Step();
        Assert.Equal(1, count);
    }

    /// <summary>
    /// Press and release each get their own frame, so a button that fires on down sees the press
    /// before the release.
    /// </summary>
    private static void Click(float x)
    {
        Input.SetMouse(0, true, new Vector3(x, 568));
        Step();
        Input.SetMouse(0, false, new Vector3(x, 568));
        Step();
    }

    [Fact]
    public void ScreenPressFiresOnlyTheButtonUnderItAndNoneWhenOffOrDisabled()
    {
        // The camera sits 10 units up and looks straight down, so button x positions map onto
        // screen x.
        Build(() =>
        {
            Transform cam = ScreenCamera().transform;
            (cam.position, cam.rotation) = (new Vector3(0, 10, 0), Quaternion.Euler(90, 0, 0));
            Go("NoMetrics").AddComponent<NoMetrics>();
        });
        // Both buttons fire on down and are scaled to 2 by 2 on the ground plane, and each records
        // its name into fired when triggered.
        NoButton left = MakeButton("Left"), right = MakeButton("Right");
        var fired = new List<string>();
        foreach (NoButton b in new[] { left, right })
        {
            b.mIsClickOnDown = true;
            b.transform.localScale = new Vector3(2, 1, 2);
            b.HandleButtonTriggeredRef += n => fired.Add(n.name);
        }
        (left.transform.position, right.transform.position) = (new Vector3(-2, 0, 0), new Vector3(2, 0, 0));
        // The 15 x 10 view seen from above: x 405 lies over the right button, 320 between, 234 over the left.
        Click(405);
        // After the first click over the right button, only that button shows its over display.
        Assert.True(On(right.mOverDisplay) && !On(left.mOverDisplay));
        Click(320);
        Click(234);
        // Disabled, the right button neither shows its down display nor fires on the next two
        // clicks; the later kOff click does not fire it either.
        right.SetMode(NoButton.DisplayMode.kDisabled);
        Click(405);
        Assert.False(On(right.mDownDisplay));
        Click(405);
        right.SetMode(NoButton.DisplayMode.kOff);
        Click(405);
        // Only the two clicks while both buttons were in their normal mode count: Right, then
        // Left. The miss at 320 and the presses while disabled or off add nothing.
        Assert.Equal(new[] { "Right", "Left" }, fired);
    }

    [Fact]
    public void ToggleButtonShowsItsStateAndModeOnItsDisplays()
    {
        NoButton b = MakeButton(add: g => g.GetComponent<NoButton>().mIsToggle = true);
        // The string lists the on, off and disabled displays, in that order.
        string Shown() => $"{On(b.mOnDisplay)} {On(b.mOffDisplay)} {On(b.mDisabledDisplay)}";
        Assert.Equal("False True False", Shown());
        // SetToggle(true) switches the displays from the off one to the on one.
        b.SetToggle(true);
        Assert.Equal("True False False", Shown());
        int count = 0;
        b.HandleButtonTriggered += () => ++count;
        // Triggering a toggle that is on fires once and flips it back to off.
        b.TriggerManually();
        Assert.Equal((1, "False True False"), (count, Shown()));
        var modes = new List<NoButton.DisplayMode>();
        b.HandleModeChanged += modes.Add;
        // Disabled shows only the disabled display; going back to kOff restores the off display.
        // Each SetMode call raises HandleModeChanged once.
        b.SetMode(NoButton.DisplayMode.kDisabled);
        Assert.Equal("False False True", Shown());
        b.SetMode(NoButton.DisplayMode.kOff);
        Assert.Equal("False True False", Shown());
        Assert.Equal(new[] { NoButton.DisplayMode.kDisabled, NoButton.DisplayMode.kOff }, modes);
        // A toggle that starts in kOff and is set to kOn should still show its on display after a
        // manual trigger.
        NoButton c = MakeButton("C", g => { NoButton n = g.GetComponent<NoButton>(); (n.mIsToggle, n.mMode) = (true, NoButton.DisplayMode.kOff); });
        c.SetMode(NoButton.DisplayMode.kOn);
        c.TriggerManually();
        Assert.True(On(c.mOnDisplay) && !On(c.mOffDisplay));
    }

    [Fact]
    public void BackButtonFiresOnEscapeUpOnly()
    {
        NoButton button = MakeButton();
        NoGameManager gm = NoGameManager.sInstance;
        int count = 0;
        button.HandleButtonTriggered += () => ++count;
        // Escape up is ignored before mIsBackButton is set; afterwards, escape down and other keys
        // still fire nothing.
        gm.FireGameMessage(KeyCode.Escape, "up");
        button.mIsBackButton = true;
        gm.FireGameMessage(KeyCode.Escape, "down");
        gm.FireGameMessage(KeyCode.Return, "up");
        Assert.Equal(0, count);
        gm.FireGameMessage(KeyCode.Escape, "up");
        Assert.Equal(1, count);
    }

    [Fact]
    public void BackButtonSwitchedOffHearsNothingAndDropsItsDelayedPressUntilSwitchedOn()
    {
        // The back button is built switched off, under a NoToggleActive menu that switches it on.
        NoToggleActive menu = null;
        NoButton button = null;
        Build(() =>
        {
            Go("NoGameManager").AddComponent<NoGameManager>();
            menu = Go("Menu").AddComponent<NoToggleActive>();
            button = Btn("Back", menu.transform);
            (button.mIsBackButton, button.mDelay) = (true, 0.1f);
            button.gameObject.SetActive(false);
        });
        int count = 0;
        button.HandleButtonTriggered += () => ++count;
        // Each call sends escape up, then waits 10 frames by default, which is long enough for the
        // 0.1 second delay to run out.
        void Escape(int frames = 10) { NoGameManager.sInstance.FireGameMessage(KeyCode.Escape, "up"); Step(frames); }
        menu.SetActiveOn();
        Escape();
        Assert.Equal(1, count);
        // Only one frame passes here, so the delayed press is still waiting when the button is
        // switched off.
        Escape(1);
        button.gameObject.SetActive(false);
        Escape();
        button.gameObject.SetActive(true);
        Escape();
        // The press left waiting when the button went off, and the escape sent while it was off,
        // both count for nothing; only the escape after switching back on fires.
        Assert.Equal(2, count);
        // Once the menu is switched off, escape no longer reaches the button.
        menu.SetActiveOff();
        Escape();
        Assert.Equal(2, count);
    }

    [Fact]
    public void LoadLevelButtonSavesPrefsThenLoadsTheLevelAfterItsDelay()
    {
        // Loading the registered level "Next" creates a Marker object, so finding it shows the
        // load happened.
        Engine.RegisterLevel("Next", () => Go("Marker"));
        Build(() => Go("NoConfig").AddComponent<NoConfig>());
        NoButton button = MakeButton(add: g => { var l = g.AddComponent<NoButtonLoadLevel>(); (l.mLevel, l.mTriggerDelay) = ("Next", 0.1f); });
        PlayerPrefs.SetInt("saved", 1);
        button.TriggerManually();
        // The prefs file already holds the pref right after the trigger, before any frame passes.
        Assert.Contains("saved", File.ReadAllText(mPrefsPath));
        // Three frames in, the level has not loaded yet; it is there after six.
        Step(3);
        Assert.Null(GameObject.Find("Marker"));
        Step(3);
        Assert.NotNull(GameObject.Find("Marker"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SoundButtonPlaysItsSoundFromThePoolElseTheContainer(bool isPool)
    {
        AudioSource click = null, other = null;
        NoButton button = MakeButton(add: g =>
        {
            g.AddComponent<NoButtonSound>().mAudioSourceName = "Click";
            g.AddComponent(isPool ? typeof(NoSoundPool) : typeof(NoAudioContainer));
            (click = Go("Click", g.transform).AddComponent<AudioSource>()).volume = 0.5f;
            other = Go("Other", g.transform).AddComponent<AudioSource>();
        });
        button.TriggerManually();
        Assert.Equal((1, 0, isPool ? 1 : 0.5f), (click.playCount, other.playCount, click.volume));
    }

    [Theory]
    [InlineData(true, 0, "u")]
    [InlineData(true, 1, "fb://profile/u")]
    [InlineData(true, 2, "twitter:///user?screen_name=u")]
    [InlineData(false, 0, "u")]
    [InlineData(false, 1, "fb://profile/u")]
    [InlineData(false, 2, "twitter:///user?screen_name=u")]
    public void UrlButtonOpensItsAddressAFrameLater(bool isUrlButton, int kind, string url)
    {
        NoButton button = MakeButton(add: g =>
        {
            // dynamic lets one lambda set the same three fields on either component type.
            dynamic u = g.AddComponent(isUrlButton ? typeof(NoUrlButton) : typeof(NoButtonURL));
            (u.mUrl, u.mIsFacebook, u.mIsTwitter) = ("u", kind == 1, kind == 2);
        });
        button.TriggerManually();
        // Nothing is opened on the trigger itself; the URL appears only in the log line written
        // after the next frame.
        Assert.Equal(0, Logged("OpenURL"));
        Step();
        Assert.Equal("OpenURL: " + url, Debug.Lines[^1]);
    }

    [Fact]
    public void MoreGamesButtonsShowMoreApps()
    {
        // Both kinds of more-games button log the same line while the NoChartboost object exists.
        Build(() => Go("NoChartboost").AddComponent<NoChartboost>());
        MakeButton("More", g => g.AddComponent<NoButtonMoreGames>()).TriggerManually();
        NoButton cbMore = MakeButton("CbMore", g => g.AddComponent<NoChartboostMoreGamesButton>());
        cbMore.TriggerManually();
        Assert.Equal(2, Logged("Chartboost: more apps shown at Default"));
        UnityEngine.Object.Destroy(NoChartboost.sInstance.gameObject);
        // A frame passes so the destroy takes effect before the last trigger, which then logs the
        // not-found line once.
        Step();
        cbMore.TriggerManually();
        Once("NoChartboost is not found");
    }

    [Fact]
    public void GameCenterButtonsOpenBoardsAndSignOut()
    {
        // The platform is set before building, since Platform resets the engine and would wipe the
        // scene.
        Platform("IPhonePlayer");
        Build(() => Go("NoGameCenter").AddComponent<NoGameCenter>());
        bool isSignedOut = false;
        NoGameCenter.sInstance.HandleSignOut += () => isSignedOut = true;
        MakeButton("Ach", g => g.AddComponent<NoGameCenterAchievementButton>()).TriggerManually();
        MakeButton("Board", g => g.AddComponent<NoGameCenterLeaderboardButton>().mLeaderboardName = "best").TriggerManually();
        // Both boards are expected to open only after a frame; the log lines are checked once it
        // has passed.
        Step();
        Once("GameCenter: achievements opened");
        Once("GameCenter: leaderboard best (Today) opened");
        // Signing out raises HandleSignOut and leaves the instance unauthenticated.
        MakeButton("Out", g => g.AddComponent<NoGameCenterSignOutButton>()).TriggerManually();
        Assert.True(isSignedOut);
        Assert.False(NoGameCenter.sInstance.IsAuthenticated());
    }

    [Fact]
    public void ReviewButtonStoresTheReviewAndOpensTheStore()
    {
        // On Android, the store link is built from mAndroidBundleId; the trigger stores 1 under
        // the stat key and raises HandleReviewed.
        Platform("Android");
        Build(() => { Go("NoStats").AddComponent<NoStats>(); Go("Reviewed").AddComponent<NoStatBool>().mKey = "rev"; });
        NoButton button = MakeButton(add: g =>
        {
            NoReviewButton r = g.AddComponent<NoReviewButton>();
            (r.mAppId, r.mAndroidBundleId, r.mIsReviewedStatKey) = ("42", "com.studio.runner", "rev");
        });
        bool isReviewed = false;
        button.GetComponent<NoReviewButton>().HandleReviewed += () => isReviewed = true;
        button.TriggerManually();
        Assert.True(isReviewed);
        Assert.Equal(1, PlayerPrefs.GetInt("rev"));
        Once("OpenURL: market://details?id=com.studio.runner");
    }
}
