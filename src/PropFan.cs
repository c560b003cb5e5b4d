using UnityEngine;

/// <summary>
/// Four fan mounts; the left and right push events choose which fans react.
/// </summary>
public class                            PropFan                         : MonoBehaviour
{
    public enum                         Position                        {kBackLeft,kBackRight,kFrontLeft,kFrontRight};

    /// <summary>
    /// Blade spin in degrees per second.
    /// </summary>
    private const float                 kRate                           = 720.0f;
    public Position                     mPosition;
    private Animator                    mAnimator;
    /// <summary>
    /// mIsDown shows which of the Up or Down states the fan is in, so a repeated push of the same
    /// kind can be ignored.
    /// </summary>
    private bool                        mIsDown;
    private Transform                   mBladeTransform;
    private Treadmill                   mTreadmill;
    
    /// <summary>
    /// A left fan listens to the left push only, a right fan to the right push only; any push
    /// lowers the fan, no push raises it.
    /// </summary>
    private void                        Awake                       ()
    {
        mAnimator = GetComponent<Animator>();
        mBladeTransform = transform.Find("Blade");
        mTreadmill = FindObjectOfType<Treadmill>();
        if (mPosition == Position.kBackLeft || mPosition == Position.kFrontLeft)
        {
            mTreadmill.HandleLeftPush += OnLeftPush;
        }
        else
        {
            mTreadmill.HandleRightPush += OnRightPush;
        }
    }
    private void                        Down                        ()
    {
        if (!mIsDown)
        {
            mIsDown = true;
            mAnimator.Play("Down");
        }
    }
    private void                        OnDestroy                   ()
    {
        mTreadmill.HandleLeftPush -= OnLeftPush;
        mTreadmill.HandleRightPush -= OnRightPush;
    }
    private void                        OnRightPush                 (TreadmillPattern.Push inPush)
    {
        if (inPush == TreadmillPattern.Push.kNone)
        {
            Up();
        }
        else
        {
            Down();
        }
    }
    private void                        OnLeftPush                  (TreadmillPattern.Push inPush)
    {
        if (inPush == TreadmillPattern.Push.kNone)
        {
            Up();
        }
        else
        {
            Down();
        }
    }
    private void                        Up                          ()
    {
        if (mIsDown)
        {
            mIsDown = false;
            mAnimator.Play("Up");
        }
    }
    /// <summary>
    /// The blade spins about its forward axis while the fan is down.
    /// </summary>
    private void                        Update                      ()
    {
        if (mIsDown)
        {
            mBladeTransform.Rotate(Vector3.forward * kRate * Time.deltaTime);
        }
    }
}
