/*
 * Blinks the child On object while the belts are switching direction. The pattern runner announces
 * both lanes' directions for each new pattern. Once both have arrived, switching is set if either
 * lane differs from its previous direction, and Update then blinks the object on a two-second
 * cycle.
 */
using UnityEngine;

public class                            PropLight                       : MonoBehaviour
{
    private const float                 kTime                           = 1.0f;
    /// <summary>
    /// Each side's handler sets its flag and Evaluate clears both together, so a decision waits for
    /// one left update and one right update.
    /// </summary>
    private bool                        mIsLeftDirUpdated;
    private bool                        mIsRightDirUpdated;
    private bool                        mIsLeftDirDiff;
    private bool                        mIsRightDirDiff;
    private bool                        mIsSwitching;
    private GameObject                  mVisOn;
    /// <summary>
    /// Both start at kForward, the enum default, so a first pattern with a reversed lane counts as
    /// a change.
    /// </summary>
    private TreadmillPattern.Dir        mLeftDir;
    private TreadmillPattern.Dir        mRightDir;
    private Treadmill                   mTreadmill;

    private void                        Awake                       ()
    {
        mVisOn = transform.Find("On").gameObject;
        mTreadmill = FindObjectOfType<Treadmill>();
        mTreadmill.HandleLeftDir += OnLeftDir;
        mTreadmill.HandleRightDir += OnRightDir;
    }
    /// <summary>
    /// Evaluate combines both sides' Diff flags once both directions have arrived: switching goes
    /// on when either side changed and off when neither did.
    /// </summary>
    private void                        Evaluate                    ()
    {
        if (mIsLeftDirUpdated && mIsRightDirUpdated)
        {
            mIsLeftDirUpdated = false;
            mIsRightDirUpdated = false;
            mIsSwitching = mIsLeftDirDiff || mIsRightDirDiff;
        }
    }
    private void                        OnDestroy                   ()
    {
        mTreadmill.HandleLeftDir -= OnLeftDir;
        mTreadmill.HandleRightDir -= OnRightDir;
    }
    private void                        OnRightDir                  (TreadmillPattern.Dir inDir)
    {
        mIsRightDirDiff = inDir != mRightDir;
        mIsRightDirUpdated = true;
        mRightDir = inDir;
        Evaluate();
    }
    private void                        OnLeftDir                   (TreadmillPattern.Dir inDir)
    {
        mIsLeftDirDiff = inDir != mLeftDir;
        mIsLeftDirUpdated = true;
        mLeftDir = inDir;
        Evaluate();
    }
    /// <summary>
    /// While switching, mVisOn is on for kTime seconds and off for the next kTime.
    /// </summary>
    private void                        Update                      ()
    {
        // Repeat(time, 2) is below 1 during the first half of each two-second cycle; at t = 3.4 it
        // is 1.4, so the object is off.
        mVisOn.SetActive(mIsSwitching && Mathf.Repeat(Time.time, 2.0f * kTime) < kTime);
    }
}
