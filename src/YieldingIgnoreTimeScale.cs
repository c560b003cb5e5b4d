using UnityEngine;
using System.Collections;

public class YieldingIgnoreTimeScale :MonoBehaviour{
    private static YieldingIgnoreTimeScale sInstance;

    /// <summary>
    /// Calls inCallback once inSeconds of unscaled time have passed. The hidden host object that
    /// runs the wait is created on first use and survives level loads.
    /// </summary>
    public static void WaitForSeconds(float inSeconds, System.Action inCallback) {
        if(sInstance == null) {
            GameObject gameObject = new GameObject();
            gameObject.name = "[YieldingIgnoreTimeScale]";
            DontDestroyOnLoad(gameObject);
            sInstance = gameObject.AddComponent<YieldingIgnoreTimeScale>();
        }

        sInstance.StartCoroutine(Wait(inSeconds, inCallback));
    }

    private static IEnumerator Wait(float inSeconds, System.Action inCallback) {
        for(float time = 0.0f; time < inSeconds; time += Time.unscaledDeltaTime) {
            yield return null;
        }

        inCallback();
    }
}
