using UnityEngine;

/// <summary>
/// Mirrors ActorPhysics by keeping its own side and the direction of each treadmill, for choosing
/// clips.
/// </summary>
public class                            PlayerAnimator                  : MonoBehaviour
{
    private enum                        Side                            {kLeft,kRight};
    private Animator                    mAnimator;
    private Side                        mSide;
    private TreadmillPattern.Dir        mLeftTreadDir;
    private TreadmillPattern.Dir        mRightTreadDir;
    
    void                                Awake                   ()
    {
    }
    private void                        OnFall                      ()
    {
    }
    private void                        OnMoved                     (ActorPhysics.Move inMove)
    {
    }
    private void                        OnLeftTreadDir              (TreadmillPattern.Dir inDir)
    {
    }
    private void                        OnRightTreadDir             (TreadmillPattern.Dir inDir)
    {
    }
    /// <summary>
    /// Run clip selection depends on mSide together with the direction of that side's tread.
    /// </summary>
    private void                        PlayRun                     ()
    {
    }
}
