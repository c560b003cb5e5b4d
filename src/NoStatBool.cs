using UnityEngine;

[AddComponentMenu("Prisavio/Math/NoStatBool")]
public class NoStatBool : MonoBehaviour{
    public delegate void OnStatChanged(bool inBool);
    public string mKey;
    public bool mIsEncrypted;
    public bool mInitialBool;
    public event OnStatChanged HandleStatChanged;
    public event OnStatChanged HandleSaveStat;
    private bool mBool;

    public bool value {
        get { return mBool; }
        set { 
            mBool = value; 
            if(mIsEncrypted == true) {
                NoEncryption.SetInt(mKey, mBool == true ? 1 : 0);
            } else {
                PlayerPrefs.SetInt(mKey, mBool == true ? 1 : 0);
            }
            if(HandleStatChanged != null) HandleStatChanged(mBool);
            if(HandleSaveStat != null) HandleSaveStat(mBool);
        }
    }

    public NoStatBool() {
    }

    /// <summary>
    /// Builds a stat outside the scene: it keeps inKey and loads the stored value at once.
    /// </summary>
    public NoStatBool(string inKey) {
        mKey = inKey;
        Awake();
    }

    private void Awake() {
        if(mIsEncrypted == true) {
            mBool = NoEncryption.GetInt(mKey, mInitialBool == true ? 1 : 0) == 1 ? true : false;
        } else {
            mBool = PlayerPrefs.GetInt(mKey, mInitialBool == true ? 1 : 0) == 1 ? true : false;
        }
    }

    private void Start() {
        NoStats.sInstance.mBoolStats.Add(this);
    }

    private void OnDestroy() {
        PlayerPrefs.Save();
        NoStats.sInstance.mBoolStats.Remove(this);
    }

    private void OnApplicationQuit() {
        PlayerPrefs.Save();
        NoStats.sInstance.mBoolStats.Remove(this);
    }

    private void OnApplicationPause(bool inIsPaused) {
        #if UNITY_IPHONE
        if(inIsPaused == true) {
            PlayerPrefs.Save();
        }
        #endif
    }

    public void Init() {
        mBool = mInitialBool;

        if(HandleStatChanged != null) HandleStatChanged(mBool);
        if(HandleSaveStat != null) HandleSaveStat(mBool);
    }

    public void Reset() {
        mBool = mInitialBool;
        PlayerPrefs.DeleteKey(mKey);
    }

    public void SetStat(bool inBool) {
        mBool = inBool;

        if(HandleStatChanged != null) HandleStatChanged(mBool);

        if(mIsEncrypted == true) {
            NoEncryption.SetInt(mKey, mBool == true ? 1 : 0);
        } else {
            PlayerPrefs.SetInt(mKey, mBool == true ? 1 : 0);
        }
    }

    public void SetStat(bool inBool, bool inIsSave) {
        mBool = inBool;

        if(inIsSave == true) {
            if(HandleSaveStat != null) HandleSaveStat(mBool);
        }

        if(mIsEncrypted == true) {
            NoEncryption.SetInt(mKey, mBool == true ? 1 : 0);
        } else {
            PlayerPrefs.SetInt(mKey, mBool == true ? 1 : 0);
        }
    }
}
