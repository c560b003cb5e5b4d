using UnityEngine;

/// <summary>
/// Signals a change of direction by comparing the new direction on each side with the stored one.
/// </summary>
public class                            PropLight                       : MonoBehaviour
{
    /// <summary>
    /// Switching period in seconds.
    /// </summary>
    private const float                 kTime                           = 1.0f;
    /// <summary>
    /// The Updated flags record which sides have reported, so Evaluate can wait for both.
    /// </summary>
    private bool                        mIsLeftDirUpdated;
    private bool                        mIsRightDirUpdated;
    private bool                        mIsLeftDirDiff;
    private bool                        mIsRightDirDiff;
    private bool                        mIsSwitching;
    private GameObject                  mVisOn;
    private TreadmillPattern.Dir        mLeftDir;
    private TreadmillPattern.Dir        mRightDir;

    private void                        Awake                       ()
    {
    }
    /// <summary>
    /// Evaluate combines both sides' Diff flags; it should run only after both directions have
    /// arrived.
    /// </summary>
    private void                        Evaluate                    ()
    {
    }
    private void                        OnRightDir                  (TreadmillPattern.Dir inT)
    {
    }
    private void                        OnLeftDir                   (TreadmillPattern.Dir inT)
    {
    }
}
