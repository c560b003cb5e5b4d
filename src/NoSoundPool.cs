using UnityEngine;

public class NoSoundPool :MonoBehaviour{
    public static NoSoundPool sInstance;

    private void Awake() {
        sInstance = this;
    }

    /// <summary>
    /// Plays the child AudioSource whose GameObject is named inName at inVolume.
    /// </summary>
    public void Play(string inName, float inVolume) {
        foreach(AudioSource audioSource in GetComponentsInChildren<AudioSource>()) {
            if(audioSource.gameObject.name == inName) {
                audioSource.volume = inVolume;
                audioSource.Play();
            }
        }
    }
}
