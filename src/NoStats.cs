using UnityEngine;
using System.Collections.Generic;

public class NoStats : MonoBehaviour{
    public static NoStats sInstance;
    public string mDirectory;
    internal List<NoStatBool> mBoolStats;
    internal List<NoStatFloat> mFloatStats;
    internal List<NoStatInt> mIntStats;
    internal List<NoStatString> mStringStats;

    private void Awake() {
        // The last NoStats to wake becomes the instance. Stats register in Start, so NoStats must
        // wake before their Start runs.
        sInstance = this;
        // Survives scene loads, so the lists keep stats from earlier scenes until those stats
        // remove themselves.
        DontDestroyOnLoad(gameObject);
        mBoolStats = new List<NoStatBool>();
        mFloatStats = new List<NoStatFloat>();
        mIntStats = new List<NoStatInt>();
        mStringStats = new List<NoStatString>();
    }

    /// <summary>
    /// Searches the scene rather than the lists, so it finds a stat before it registers in its
    /// Start. Returns null when no stat of type T has inKey.
    /// </summary>
    public T GetStat<T>(string inKey) where T : MonoBehaviour {
        foreach(T stat in FindObjectsOfType<T>()) {
            string key = stat switch { NoStatBool s => s.mKey, NoStatFloat s => s.mKey, NoStatInt s => s.mKey, NoStatString s => s.mKey, _ => null };
            if(key == inKey) return stat;
        }

        return null;
    }
}
