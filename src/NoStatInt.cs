using UnityEngine;

[AddComponentMenu("Prisavio/Math/NoStatInt")]
public class NoStatInt :MonoBehaviour{
    public delegate void OnStatChanged(int inInt);

    //--------------------------------------------------------------------

    public bool mIsDebugLog;
    public bool mIsEncrypted;
    public bool mIsConstant;
    public string mKey;
    public int mInitialInt;
    private bool mIsInitial;
    private int mInt;
    public event OnStatChanged HandleStatChanged;
    public event OnStatChanged HandleSaveStat;

    public int value {
        get { return mInt; }
    }

    private void Awake() {
        if(mIsEncrypted == true) {
            mInt = NoEncryption.GetInt(mKey, mInitialInt);
        } else {
            mInt = PlayerPrefs.GetInt(mKey, mInitialInt);
        }
    }

    private void Start() {
        NoStats.sInstance.mIntStats.Add(this);
    }

    public void OverrideInitial(int inInitial) {
        mInitialInt = inInitial;
    }

    private void OnDestroy() {
        PlayerPrefs.Save();
        NoStats.sInstance.mIntStats.Remove(this);
    }

    private void OnApplicationQuit() {
        PlayerPrefs.Save();
        NoStats.sInstance.mIntStats.Remove(this);
    }

    private void OnApplicationPause(bool inIsPaused) {
        #if UNITY_IPHONE
        if(inIsPaused == true) {
            PlayerPrefs.Save();
        }
        #endif
    }

    public void Init() {
        mInt = mInitialInt;

        if(HandleStatChanged != null) HandleStatChanged(mInt);
        if(HandleSaveStat != null) HandleSaveStat(mInt);
    }

    public void Reset() {
        mInt = mInitialInt;
        PlayerPrefs.DeleteKey(mKey);
    }

    public void SetStat(int inInt) {
        mInt = inInt;

        if(HandleStatChanged != null) HandleStatChanged(mInt);

        if(mIsEncrypted == true) {
            NoEncryption.SetInt(mKey, mInt);
        } else {
            PlayerPrefs.SetInt(mKey, mInt);
        }
    }

    public void SetStat(int inInt, bool inIsSave) {
        mInt = inInt;

        if(inIsSave == true) {
            if(HandleSaveStat != null) HandleSaveStat(mInt);
        }

        if(mIsEncrypted == true) {
            NoEncryption.SetInt(mKey, mInt);
        } else {
            PlayerPrefs.SetInt(mKey, mInt);
        }
    }
}
