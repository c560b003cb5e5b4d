using UnityEngine;

/// <summary>
/// Moves the tread visuals in LateUpdate, after the physics and movement of this frame.
/// </summary>
public class                            TreadmillVisTread               : MonoBehaviour
{
    private Treadmill                   mTreadmill;
    private TreadmillPattern.Dir        mLeftDir;
    private TreadmillPattern.Dir        mRightDir;
    /// <summary>
    /// There is one array of tread segments for each side, so the two sides can scroll in opposite
    /// directions.
    /// </summary>
    private Transform[]                 mLeftTreadTrans;
    private Transform[]                 mRightTreadTrans;

    private void                        Awake                           ()
    {
    }
    private void                        LateUpdate                      ()
    {
    }
    private void                        OnLeftDir                       (TreadmillPattern.Dir inDir)
    {
    }
    private void                        OnRightDir                      (TreadmillPattern.Dir inDir)
    {
    }
}
