using UnityEngine;

/// <summary>
/// Four fan mounts; the left and right push events choose which fans react.
/// </summary>
public class                            PropFan                         : MonoBehaviour
{
    public enum                         Position                        {kBackLeft,kBackRight,kFrontLeft,kFrontRight};

    public Position                     mPosition;
    private Animator                    mAnimator;
    /// <summary>
    /// mIsDown shows which of the Up or Down states the fan is in, so a repeated push of the same
    /// kind can be ignored.
    /// </summary>
    private bool                        mIsDown;
    private Transform                   mBladeTransform;
    
    private void                        Awake                       ()
    {
    }
    private void                        Down                        ()
    {
    }
    private void                        OnRightPush                 (TreadmillPattern.Push inPush)
    {
    }
    private void                        OnLeftPush                  (TreadmillPattern.Push inPush)
    {
    }
    private void                        Up                          ()
    {
    }
    private void                        Update                      ()
    {
    }
}
