using UnityEngine;

[AddComponentMenu("Prisavio/Gui/NoSlideMenu")]
public class NoSlideMenu : MonoBehaviour{
    public string mMenuName;
    public float mOffset;
    public float mDepth;
    public float mTransitionTime;
    public int mItemCount;
    private bool mIsSliding;

    //Menu actions
    public delegate void OnSlideMenuSettings(NoSlideMenu inSlideMenu);
    public event OnSlideMenuSettings HandleSettings;

    public delegate void OnNoSideMenuAction();
    public event OnNoSideMenuAction HandleMenuOff;
    public event OnNoSideMenuAction HandleMenuOn;
    public event OnNoSideMenuAction HandleSlideLeft;
    public event OnNoSideMenuAction HandleSlideRight;

    private void Awake() {
    }

    private void Start() {
        if(HandleSettings != null) HandleSettings(this);
    }

    //Interface
    public void SetMenuOn() {
        // Time.deltaTime is read once when the call is made, so the step handed to WaitRepeat is
        // the frame time of this moment. The event is raised on the first step only, and each item
        // then slides over mTransitionTime on its own.
        StartCoroutine(NoCore.WaitRepeat(0.001f, Time.deltaTime, mTransitionTime, (float time, float dt)=> {
            if(time == 0.0f && HandleMenuOn != null) HandleMenuOn();
        }));
    }

    public void SetMenuOff() {
        StartCoroutine(NoCore.WaitRepeat(0.001f, Time.deltaTime, mTransitionTime, (float time, float dt)=> {
            if(time == 0.0f && HandleMenuOff != null) HandleMenuOff();
        }));
    }

    /// <summary>
    /// mIsSliding stays true until WaitRepeat's completion callback clears it after
    /// mTransitionTime.
    /// </summary>
    private void UpdateSwipeDir() {
        mIsSliding = true;

        StartCoroutine(NoCore.WaitRepeat(0.001f, Time.deltaTime, mTransitionTime, (float time, float dt)=> {
            
        }, ()=> {
            mIsSliding = false;
        }));
    }
}
