using UnityEngine;

[AddComponentMenu("Prisavio/Math/NoStatString")]
public class NoStatString : MonoBehaviour{
    public delegate void OnStatChanged(string inString);
    public string mKey;
    public bool mIsEncrypted;
    public string mInitialString;
    public event OnStatChanged HandleStatChanged;
    public event OnStatChanged HandleSaveStat;
    private string mString;

    private void Awake() {
        if(mIsEncrypted == true) {
            mString = NoEncryption.GetString(mKey, mInitialString);
        } else {
            mString = PlayerPrefs.GetString(mKey, mInitialString);
        }
    }

    private void Start() {
        NoStats.sInstance.mStringStats.Add(this);
    }

    private void OnDestroy() {
        PlayerPrefs.Save();
        NoStats.sInstance.mStringStats.Remove(this);
    }

    private void OnApplicationQuit() {
        PlayerPrefs.Save();
        NoStats.sInstance.mStringStats.Remove(this);
    }

    private void OnApplicationPause(bool inIsPaused) {
        #if UNITY_IPHONE
        if(inIsPaused == true) {
            PlayerPrefs.Save();
        }
        #endif
    }

    public void Init() {
        mString = mInitialString;

        if(HandleStatChanged != null) HandleStatChanged(mString);
        if(HandleSaveStat != null) HandleSaveStat(mString);
    }

    public void Reset() {
        mString = mInitialString;
        PlayerPrefs.DeleteKey(mKey);
    }

    public void SetStat(string inString) {
        mString = inString;

        if(HandleStatChanged != null) HandleStatChanged(mString);

        if(mIsEncrypted == true) {
            NoEncryption.SetString(mKey, mString);
        } else {
            PlayerPrefs.SetString(mKey, mString);
        }
    }

    public void SetStat(string inString, bool inIsSave) {
        mString = inString;

        if(inIsSave == true) {
            if(HandleSaveStat != null) HandleSaveStat(mString);
        }

        if(mIsEncrypted == true) {
            NoEncryption.SetString(mKey, mString);
        } else {
            PlayerPrefs.SetString(mKey, mString);
        }
    }
}
