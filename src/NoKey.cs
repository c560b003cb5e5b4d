/*
 * Calls registered delegates when keys go down, are held or come up, polling Input once per frame
 * from one hidden host object. AddEvent creates that host on first use, and it is kept across
 * scene loads. Removal only marks events dead, and Update drops them after its loop, so the list
 * it is iterating is not shortened mid-loop. Destroying the host marks everything dead and clears
 * the static reference, so the next AddEvent starts afresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoKey :MonoBehaviour{
    public delegate void OnKey();

    public enum Type { kDown, kHold, kUp };

    private static NoKey sInstance;
    /// <summary>
    /// Tells Update that RemoveEvent marked something, so the sweep runs only on frames that need
    /// it.
    /// </summary>
    private bool mIsEventMarkedDead;
    private List<NoKeyEvent> mEvents;

    private void Awake() {
        DontDestroyOnLoad(gameObject);
        mEvents = new List<NoKeyEvent>();
    }

    public static void AddEvent(KeyCode inKeyCode, Type inType, OnKey inDelegate) {
        if(sInstance == null) {
            // AddComponent runs Awake at once, so mEvents exists before the Add below.
            GameObject gameObject = new GameObject();
            gameObject.name = "[NoKey]";
            gameObject.isStatic = true;
            gameObject.AddComponent<NoKey>();
            sInstance = gameObject.GetComponent<NoKey>();

        }

        // Duplicates are kept: the same key, type and delegate added twice fire twice per frame,
        // and RemoveEvent marks both.
        sInstance.mEvents.Add(new NoKeyEvent(inKeyCode, inType, inDelegate));
    }

    /// <summary>
    /// Destroying the current host drops every event and the static reference, so the next
    /// AddEvent builds a new host; a host already replaced leaves the new one alone.
    /// </summary>
    private void OnDestroy() {
        if(sInstance == this) NoKey.RemoveAllEvents();
    }

    /// <summary>
    /// Marks every event dead instead of clearing the list, which Update may be enumerating.
    /// </summary>
    public static void RemoveAllEvents() {
        if(sInstance != null) {
            foreach(NoKeyEvent e in sInstance.mEvents) {
                e.mIsDead = true;
            }
            // Destroy takes effect later; by then sInstance is null, so OnDestroy does not run
            // this again.
            Destroy(sInstance.gameObject);
            sInstance = null;
        }
    }

    public static void RemoveEvent(KeyCode inKeyCode, Type inType, OnKey inDelegate) {
        if(sInstance != null) {
            // Set even when nothing matches; the sweep then removes nothing.
            sInstance.mIsEventMarkedDead = true;
            foreach(NoKeyEvent e in sInstance.mEvents) {
                if(e.mKeyCode == inKeyCode && e.mType == inType && e.mDelegate == inDelegate) {
                    e.mIsDead = true;
                }
            }
        }
    }

    private void Update() {
        foreach(NoKeyEvent e in mEvents) {
            if(e.mIsDead == false) {
                switch(e.mType) {
                    case Type.kDown:
                        // kDown fires on the press frame only, kHold on every frame the key is
                        // down, and kUp on the release frame.
                        if(Input.GetKeyDown(e.mKeyCode) == true) {
                            e.mDelegate();
                        }
                        break;
                    case Type.kHold:
                        if(Input.GetKey(e.mKeyCode) == true) {
                            e.mDelegate();
                        }
                        break;
                    case Type.kUp:
                        if(Input.GetKeyUp(e.mKeyCode) == true) {
                            e.mDelegate();
                        }
                        break;
                }
            }
        }

        if(mIsEventMarkedDead == true) {
            mIsEventMarkedDead = false;
            // Walking backwards keeps RemoveAt from shifting entries not yet checked.
            for(int i = mEvents.Count - 1; i >= 0; --i) {
                if(mEvents[i].mIsDead == true) {
                    mEvents.RemoveAt(i);
                }
            }
        }
    }
}

[System.Serializable]
internal class NoKeyEvent {
    public bool mIsDead;
    public KeyCode mKeyCode;
    public NoKey.Type mType;
    public NoKey.OnKey mDelegate;

    public NoKeyEvent(KeyCode inKeyCode, NoKey.Type inType, NoKey.OnKey inDelegate) {
        mKeyCode = inKeyCode;
        mType = inType;
        mDelegate = inDelegate;
    }
}
