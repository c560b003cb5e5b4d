using UnityEngine;
using Xunit;

/// <summary>The No* library's jobs, each through its own components on the engine stand-in.</summary>
public class LibraryTests : SceneTest
{
    private static NoToggleRenderer Display(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<NoToggleRenderer>();
    }

    /// <summary>A button with all five displays, beside the NoGameManager it listens to.</summary>
    internal static NoButton MakeButton(string name = "Button")
    {
        NoButton button = null;
        Build(() =>
        {
            if (NoGameManager.sInstance == null) new GameObject("NoGameManager").AddComponent<NoGameManager>();
            GameObject go = new GameObject(name);
            button = go.AddComponent<NoButton>();
            button.mOnDisplay = Display("On", go.transform);
            button.mOffDisplay = Display("Off", go.transform);
            button.mOverDisplay = Display("Over", go.transform);
            button.mDownDisplay = Display("Down", go.transform);
            button.mDisabledDisplay = Display("Disabled", go.transform);
        });
        Engine.Step();
        return button;
    }

    [Fact]
    public void StatIntSurvivesANewSceneThroughThePrefsFile()
    {
        void Scene() => Build(() =>
        {
            new GameObject("NoStats").AddComponent<NoStats>();
            new GameObject("Best").AddComponent<NoStatInt>().mKey = "best";
        });
        Scene();
        Engine.Step();
        Find<NoStatInt>().SetStat(42);
        Engine.Reset();
        Scene();
        Assert.Equal(42, PlayerPrefs.GetInt("best"));
    }

    [Fact]
    public void DelayedButtonFiresOnlyAfterItsDelay()
    {
        NoButton button = MakeButton();
        button.mDelay = 0.1f;
        int count = 0;
        button.HandleButtonTriggered += () => ++count;
        button.TriggerManually();
        Engine.Step(4);
        Assert.Equal(0, count);
        Engine.Step();
        Assert.Equal(1, count);
    }
}
