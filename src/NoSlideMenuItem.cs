/*
 * One item of a slide menu. It finds the NoSlideMenu with the same mMenuName and copies its timing
 * and spacing when the menu raises HandleSettings. On each later menu event it picks a new slot
 * index and slides there. Position is driven through NoScreenSpace.SetPos, so position listeners
 * see every step.
 */
using UnityEngine;

[AddComponentMenu("Prisavio/Gui/NoSlideMenuItem")]
[RequireComponent(typeof(NoScreenSpace))]
public class NoSlideMenuItem : MonoBehaviour{
    public string mMenuName;
    public int mItemNumber; //1 based
    private bool mIsSliding;
    private float mTime;
    private float mTransitionTime;
    private float mOffset;
    private int mItemCount;
    private int mCurrentIndex;
    private NoScreenSpace mNoScreenSpace;
    private NoSlideMenu mMenu;

    private void Awake() {
        mNoScreenSpace = gameObject.GetComponent<NoScreenSpace>();

        // If several menus share the name, the last one found wins; if none is found, mMenu stays
        // null.
        foreach(NoSlideMenu menu in FindObjectsOfType<NoSlideMenu>()) {
            if(menu.mMenuName == mMenuName) mMenu = menu;
        }

        // Awake runs before any Start, so items present at load are subscribed before the menu
        // raises HandleSettings in its Start.
        mMenu.HandleSettings += OnSlideMenuSettings;
        mMenu.HandleMenuOff += OnSlideMenuOff;
        mMenu.HandleMenuOn += OnSlideMenuOn;
        mMenu.HandleSlideLeft += OnSlideMenuLeft;
        mMenu.HandleSlideRight += OnSlideMenuRight;
    }

    private void OnDestroy() {
        mMenu.HandleSettings -= OnSlideMenuSettings;
        mMenu.HandleMenuOff -= OnSlideMenuOff;
        mMenu.HandleMenuOn -= OnSlideMenuOn;
        mMenu.HandleSlideLeft -= OnSlideMenuLeft;
        mMenu.HandleSlideRight -= OnSlideMenuRight;
    }

    private void OnSlideMenuSettings(NoSlideMenu inSlideMenu) {
        mTransitionTime = inSlideMenu.mTransitionTime;
        mOffset = inSlideMenu.mOffset;
        mItemCount = inSlideMenu.mItemCount;
    }

    private void OnSlideMenuOff() {
        // Slot 0 puts item n at x = (n - 1) * mOffset.
        mCurrentIndex = 0;
        Slide();
    }

    private void OnSlideMenuOn() {
        // With 5 items, item 1 goes to x = -4 * mOffset and item 5 to 0.
        mCurrentIndex = mItemCount - 1;
        Slide();
    }

    private void OnSlideMenuLeft() {
        // Wraps by adding mItemCount once: count 5, index 1 and item 3 give -2, which becomes 3.
        mCurrentIndex = (mCurrentIndex - mItemNumber) < 0 ? 
            mItemCount + (mCurrentIndex - mItemNumber) : 
            (mCurrentIndex - mItemNumber);
        Slide();
    }

    /// <summary>
    /// Wraps when the sum reaches mItemCount. With count 5, index 4 and item 3: 7 becomes 2, and a
    /// sum of exactly 5 becomes 0.
    /// </summary>
    private void OnSlideMenuRight() {
        mCurrentIndex = (mCurrentIndex + mItemNumber) >= mItemCount ? 
            mCurrentIndex + mItemNumber - mItemCount : 
            (mCurrentIndex + mItemNumber);
        Slide();
    }

    /// <summary>
    /// Over the transition the item moves in a straight line from where it stands to x =
    /// (mItemNumber - 1 - mCurrentIndex) * mOffset, keeping y and z, and ends exactly there.
    /// </summary>
    private void Slide() {
        mTime = 0.0f;
        Vector3 from = transform.localPosition;
        Vector3 to = new Vector3((mItemNumber - 1 - mCurrentIndex) * mOffset, from.y, from.z);

        StartCoroutine(NoCore.WaitRepeat(0.001f, Time.deltaTime, mTransitionTime, (float time, float dt)=> {
            mTime += dt;
            // Vector3.Lerp clamps its fraction at 1, so a last step past mTransitionTime does not
            // overshoot.
            mNoScreenSpace.SetPos(Vector3.Lerp(from, to, mTime / mTransitionTime));
        }, ()=> {
            mNoScreenSpace.SetPos(to);
        }));
    }
}
