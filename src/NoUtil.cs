using UnityEngine;
using System.Collections.Generic;

public static class NoUtil {
    /// <summary>
    /// The first GameObject in the scene that has a T, or null when there is none.
    /// </summary>
    public static GameObject GameObjectWithComponent<T>() where T : Component {
        T component = Object.FindObjectOfType<T>();
        return component != null ? component.gameObject : null;
    }

    /// <summary>
    /// Joins the formatted elements of inArray with inSeparator between them.
    /// </summary>
    public static string ToString<T>(this T[] inArray, string inSeparator, System.Func<T, string> inFormat) {
        return string.Join(inSeparator, System.Array.ConvertAll(inArray, x => inFormat(x)));
    }

    public static T At<T>(this T[] inArray, int inIndex) {
        return inArray[inIndex];
    }

    /// <summary>
    /// inSelector applied to each child of inTransform, in order.
    /// </summary>
    public static IEnumerable<T> Select<T>(this Transform inTransform, System.Func<Transform, T> inSelector) {
        foreach(Transform child in inTransform) {
            yield return inSelector(child);
        }
    }

    /// <summary>
    /// Destroys every child of inTransform. They are detached at once, since Destroy waits for
    /// the end of the frame, so childCount is 0 straight after.
    /// </summary>
    public static void Clear(this Transform inTransform) {
        for(int i = inTransform.childCount - 1; i >= 0; --i) {
            Transform child = inTransform.GetChild(i);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Posts inId to the scene's message hub, NoGameManager, as the message (inId).
    /// </summary>
    public static void PostEvent(this GameObject inGameObject, EventID inId) {
        if(NoGameManager.sInstance != null) NoGameManager.sInstance.FireGameMessage(inId);
    }

    /// <summary>
    /// Posts inId with inArg to the scene's message hub, NoGameManager, as the message (inId, inArg).
    /// </summary>
    public static void PostEvent(this GameObject inGameObject, object inArg, EventID inId) {
        if(NoGameManager.sInstance != null) NoGameManager.sInstance.FireGameMessage(inId, inArg);
    }
}
