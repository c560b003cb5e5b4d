using UnityEngine;

[AddComponentMenu("Prisavio/Math/NoStatFloat")]
public class NoStatFloat : MonoBehaviour{
    public delegate void OnStatChanged(float inFloat);
    public bool mIsEncrypted;
    public string mKey;
    public float mInitialFloat;
    public event OnStatChanged HandleStatChanged;
    public event OnStatChanged HandleSaveStat;
    private float mFloat;

    private void Awake() {
        if(mIsEncrypted == true) {
            mFloat = NoEncryption.GetFloat(mKey, mInitialFloat);
        } else {
            mFloat = PlayerPrefs.GetFloat(mKey, mInitialFloat);
        }
    }

    private void Start() {
        NoStats.sInstance.mFloatStats.Add(this);
    }

    private void OnDestroy() {
        PlayerPrefs.Save();
        NoStats.sInstance.mFloatStats.Remove(this);
    }

    private void OnApplicationQuit() {
        PlayerPrefs.Save();
        NoStats.sInstance.mFloatStats.Remove(this);
    }

    private void OnApplicationPause(bool inIsPaused) {
        #if UNITY_IPHONE
        if(inIsPaused == true) {
            PlayerPrefs.Save();
        }
        #endif
    }

    public void Init() {
        mFloat = mInitialFloat;

        if(HandleStatChanged != null) HandleStatChanged(mFloat);
        if(HandleSaveStat != null) HandleSaveStat(mFloat);
    }

    public void Reset() {
        mFloat = mInitialFloat;
        PlayerPrefs.DeleteKey(mKey);
    }

    private void Save() {
        if(mIsEncrypted == true) {
            NoEncryption.SetFloat(mKey, mFloat);
        } else {
            PlayerPrefs.SetFloat(mKey, mFloat);
        }
    }

    public void SetStat(float inFloat) {
        mFloat = inFloat;

        if(HandleStatChanged != null) HandleStatChanged(mFloat);

        Save();
    }

    public void SetStat(float inFloat, bool inIsSave) {
        mFloat = inFloat;

        if(inIsSave == true) {
            if(HandleSaveStat != null) HandleSaveStat(mFloat);
        }

        Save();
    }
}
