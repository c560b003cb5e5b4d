using UnityEngine;

public class NoAudioContainer :MonoBehaviour{
    public static NoAudioContainer sInstance;

    private void Awake() {
        sInstance = this;
    }

    /// <summary>
    /// Plays the child AudioSource whose GameObject is named inName.
    /// </summary>
    public void PlaySound(string inName) {
        foreach(AudioSource audioSource in GetComponentsInChildren<AudioSource>()) {
            if(audioSource.gameObject.name == inName) {
                audioSource.Play();
            }
        }
    }
}
