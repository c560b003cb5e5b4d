using UnityEngine;
using System.Collections;

public static class NoCore {
    /// <summary>
    /// Does nothing; passed where an int listener is required.
    /// </summary>
    public static void EmptyOnInt(int inInt) {
    }

    /// <summary>
    /// Does nothing; passed where a callback is required.
    /// </summary>
    public static void EmptyDelegate() {
    }

    /// <summary>
    /// Waits inDelay seconds, calls inOnStart, fades the CanvasGroup on inGameObject from its
    /// current alpha to inAlpha over inSeconds, then calls inOnDone.
    /// </summary>
    public static IEnumerator ChangeCanvasGroupAlpha(GameObject inGameObject, float inAlpha, float inDelay, float inSeconds, System.Action inOnStart, System.Action inOnDone) {
        yield return new WaitForSeconds(inDelay);
        inOnStart();

        CanvasGroup canvasGroup = inGameObject.GetComponent<CanvasGroup>();
        float startAlpha = canvasGroup.alpha;
        float startTime = Time.time;
        for(float time = 0.0f; time < inSeconds; time = Time.time - startTime) {
            canvasGroup.alpha = Mathf.Lerp(startAlpha, inAlpha, time / inSeconds);
            yield return null;
        }

        canvasGroup.alpha = inAlpha;
        inOnDone();
    }

    /// <summary>
    /// Calls inOnStep(elapsed time, inDt) every inInterval seconds until inSeconds have passed,
    /// then calls inOnDone when given.
    /// </summary>
    public static IEnumerator WaitRepeat(float inInterval, float inDt, float inSeconds, System.Action<float, float> inOnStep, System.Action inOnDone = null) {
        float startTime = Time.time;
        for(float time = 0.0f; time < inSeconds; time = Time.time - startTime) {
            inOnStep(time, inDt);
            yield return new WaitForSeconds(inInterval);
        }

        if(inOnDone != null) inOnDone();
    }
}
