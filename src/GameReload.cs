/*
 * Reloads the current scene when Return is pressed; the key handler is registered with NoKey in
 * Awake and removed on destroy.
 */
using UnityEngine;

public class                            GameReload                  : MonoBehaviour
{
    private void                        Awake                       ()
    {
        NoKey.AddEvent(KeyCode.Return, NoKey.Type.kDown, OnReturn);
    }
    private void                        OnDestroy                   ()
    {
        NoKey.RemoveEvent(KeyCode.Return, NoKey.Type.kDown, OnReturn);
    }
    private void                        OnReturn                    ()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
}
