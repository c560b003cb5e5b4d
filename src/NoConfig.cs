using UnityEngine;

public class NoConfig :MonoBehaviour{
    public static NoConfig sInstance;

    private void Awake() {
        sInstance = this;
    }

    /// <summary>
    /// Called before a level is left, so stored values are written out first.
    /// </summary>
    public void GoToLevel() {
        PlayerPrefs.Save();
    }
}
