using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with its own PlayerPrefs file; Load builds the game's
/// scene through the start's builder.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string mPrefsPath = Path.GetTempFileName();

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", mPrefsPath);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        Debug.Out = TextWriter.Null;
        Engine.Reset();
        Debug.Lines.Clear();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(mPrefsPath);
    }

    protected static void Load() => Scene.Load();
    protected static void Do(string command) => Assert.Null(Program.Run(command.Split(' ')));
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static Transform Runner => Find<Player>().transform;
    protected static int Logged(string text) => Debug.Lines.Count(l => l.Contains(text));

    /// <summary>Builds a scene of the caller's own objects, as a level load would.</summary>
    protected static void Build(Action builder) => Engine.BuildScene(builder);
}
