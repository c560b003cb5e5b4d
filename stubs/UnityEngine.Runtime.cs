// Stand-in for Unity's runtime services (UnityEngine: Time, Input, KeyCode, Touch, PlayerPrefs,
// Application, RuntimePlatform, Debug, Screen, SleepTimeout, LayerMask, Resources): fixed-length
// frames, input the host sets for the next frame, PlayerPrefs kept in a file, and logging that
// prints one line each to standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool sInFixed;
        internal static float sTime, sUnscaledTime, sLevelLoadTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = Engine.kFrameTime;
        public static float time => sTime;
        public static float deltaTime => sInFixed ? fixedDeltaTime : Engine.kFrameTime * timeScale;
        public static float unscaledDeltaTime => Engine.kFrameTime;

        internal static void Reset()
        {
            sTime = sUnscaledTime = sLevelLoadTime = 0;
            timeScale = 1;
            sInFixed = false;
        }

        internal static void BeginFrame()
        {
            sTime += Engine.kFrameTime * timeScale;
            sUnscaledTime += Engine.kFrameTime;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets keys, the mouse and touches; they take effect at the next frame.</summary>
    public static class Input
    {
        private static HashSet<KeyCode> sNext = new HashSet<KeyCode>(), sNow = new HashSet<KeyCode>(), sLast = new HashSet<KeyCode>();
        private static Vector3 sNextMouse;
        private static Touch[] sNextTouches = new Touch[0];
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; private set; } = new Touch[0];

        public static bool GetKey(KeyCode key) => sNow.Contains(key);
        public static bool GetKeyDown(KeyCode key) => sNow.Contains(key) && !sLast.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !sNow.Contains(key) && sLast.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>Holds or releases a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) sNext.Add(key); else sNext.Remove(key); }
        /// <summary>Holds or releases a mouse button at a screen position from the next frame on.</summary>
        public static void SetMouse(int button, bool down, Vector3 position) { SetKey(KeyCode.Mouse0 + button, down); sNextMouse = position; }
        /// <summary>The touches of the next frame only.</summary>
        public static void SetTouches(params Touch[] next) { sNextTouches = next; }

        internal static void NextFrame()
        {
            sLast = sNow;
            sNow = new HashSet<KeyCode>(sNext);
            mousePosition = sNextMouse;
            touches = sNextTouches;
            sNextTouches = new Touch[0];
        }

        internal static void Reset()
        {
            sNext.Clear(); sNow.Clear(); sLast.Clear();
            sNextMouse = Vector3.zero; mousePosition = Vector3.zero;
            touches = sNextTouches = new Touch[0];
            acceleration = Vector3.zero;
        }
    }

    /// <summary>
    /// Kept in a text file, one "type key value" line each; the file is PLAYERPREFS_PATH or
    /// player.prefs in the working folder. Read at Engine.Reset, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, (char type, string value)> sValues = new Dictionary<string, (char, string)>();
        private static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "player.prefs";

        internal static void Load()
        {
            sValues.Clear();
            if (!File.Exists(Path)) return;
            foreach (string line in File.ReadAllLines(Path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 3) sValues[Uri.UnescapeDataString(parts[1])] = (parts[0][0], Uri.UnescapeDataString(parts[2]));
            }
        }

        public static void Save() =>
            File.WriteAllLines(Path, sValues.Select(p => p.Value.type + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.value)));

        private static string Get(string key, char type) => sValues.TryGetValue(key, out var v) && v.type == type ? v.value : null;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, 'f') is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => sValues[key] = ('i', value.ToString());
        public static void SetFloat(string key, float value) => sValues[key] = ('f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => sValues[key] = ('s', value ?? "");
        public static bool HasKey(string key) => sValues.ContainsKey(key);
        public static void DeleteKey(string key) => sValues.Remove(key);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    /// <summary>The platform comes from UNITY_PLATFORM (a RuntimePlatform name), LinuxPlayer by default.</summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; private set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor => platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor;
        public static int targetFrameRate = -1;
        public static string bundleIdentifier = "com.Company.ProductName";
        public static string loadedLevelName { get; internal set; } = "";

        internal static void Reset()
        {
            string name = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
            platform = name != null && Enum.TryParse(name, out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
            loadedLevelName = "";
        }

        public static void OpenURL(string url) => Debug.Print("OpenURL: " + url);
        /// <summary>The level loads at the end of the frame, as in Unity.</summary>
        [Obsolete] public static void LoadLevel(string name) => Engine.RequestLevel(name);
    }

    /// <summary>Each log call prints one line to standard output and is kept in Lines.</summary>
    public static class Debug
    {
        public static readonly List<string> Lines = new List<string>();
        public static TextWriter Out = Console.Out;

        internal static void Print(string line)
        {
            Lines.Add(line);
            Out.WriteLine(line);
        }

        public static void Log(object message) => Print("" + message);
        public static void LogWarning(object message) => Print("Warning: " + message);
        public static void LogError(object message) => Print("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { sLastLine = (start, end, color); }
        public static void DrawLine(Vector3 start, Vector3 end) => DrawLine(start, end, Color.white);
        public static (Vector3 start, Vector3 end, Color color) sLastLine;
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct LayerMask
    {
        private static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string name) => Array.IndexOf(sNames, name);
    }

    /// <summary>There are no assets: every load answers null, as Unity does for a missing path.</summary>
    public static class Resources
    {
        public static Object Load(string path) => null;
    }
}
