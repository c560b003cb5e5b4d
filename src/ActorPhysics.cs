using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves the actor through a small state machine: kNormal, then kFallHit, then kFall.
/// </summary>
public class                            ActorPhysics                    : MonoBehaviour
{
    /// <summary>
    /// Public so that Actor.HandleMoved and PlayerAnimator can use it; kIdle is the default value
    /// 0.
    /// </summary>
    public enum                         Move                            {kIdle,kJump,kLeft,kRight};
    private enum                        Side                            {kLeft,kRight};
    /// <summary>
    /// A new component starts in kNormal because it is the enum's zero value.
    /// </summary>
    private enum                        State                           {kNormal,kFallHit,kFall};

    /// <summary>
    /// The drag values differ 50 times, 0.1 in the air against 5.0 on the ground.
    /// </summary>
    private const float                 kAirDrag                        = 0.1f;
    private const float                 kGroundDrag                     = 5.0f;
    /// <summary>
    /// The return constants cover steering back toward a lane; kReturnMaxDis 3.0 is six times
    /// kReturnOffset 0.5.
    /// </summary>
    private const float                 kReturnAccelMultiplier          = 5.0f;
    private const float                 kReturnOffset                   = 0.5f;
    private const float                 kReturnMaxDis                   = 3.0f;
    /// <summary>
    /// Upward speed set at the start of a jump, in units per second.
    /// </summary>
    private const float                 kJumpVelocity                   = 18.0f;
    private Actor                       mActor;
    private float                       mPushSpeed;
    private int                         mDefaultMask;
    /// <summary>
    /// A list, so several moves can wait in order between physics steps.
    /// </summary>
    private List<Move>                  mMoves;
    private Rigidbody                   mRigidbody;
    private Side                        mSide;
    private State                       mState;
    private Transform                   mTransform;
    /// <summary>
    /// One direction is kept for each treadmill side, so the two sides can run opposite ways.
    /// </summary>
    private TreadmillPattern.Dir        mLeftDir;
    private TreadmillPattern.Dir        mRightDir;

    private void                        Awake                       ()
    {
    }
    /// <summary>
    /// FixedUpdate runs on the physics timestep, separately from the frame rate.
    /// </summary>
    private void                        FixedUpdate                 ()
    {
    }
    private void                        FixedNormal                 ()
    {
    }
    private void                        FixedFallHit                ()
    {
    }
    private void                        FixedFall                   ()
    {
    }

    private void                        OnFall                      ()
    {
    }
    private void                        OnJump                      ()
    {
    }
    private void                        OnLeftDir                   (TreadmillPattern.Dir inT)
    {
    }
    private void                        OnMove                      ()
    {
    }
    private void                        OnPush                      (float inPush)
    {
    }
    private void                        OnRightDir                  (TreadmillPattern.Dir inT)
    {
    }
}
