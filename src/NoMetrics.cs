/*
 * Each Awake makes this instance the one reached through sInstance.
 */
using UnityEngine;

public class NoMetrics :MonoBehaviour{
    public static int sButtonLayer;
    public static NoMetrics sInstance;
    public bool mIsGenuine;

    private void Awake() {
        sInstance = this;
    }
}
