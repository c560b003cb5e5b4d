/*
 * Drives a runner's rigidbody across the treadmill's two lanes. Actor events (jump, move, push,
 * fall) are queued or stored, and FixedUpdate applies them through a state machine. In kNormal,
 * queued moves set the lane and the jump velocity, a push or a return spring toward z = 0 sets the
 * z velocity, and the facing follows the belt direction of the runner's lane. Drifting beyond
 * kReturnMaxDis fires a fall, which goes through kFallHit (a single upward bounce) into kFall,
 * where further input is discarded and nothing in this class leaves that state.
 */
using UnityEngine;
using System.Collections.Generic;

public class                            ActorPhysics                    : MonoBehaviour
{
    /// <summary>
    /// Move is also the payload of Actor.HandleMoved, which PlayerAnimator reads.
    /// </summary>
    public enum                         Move                            {kIdle,kJump,kLeft,kRight};
    private enum                        Side                            {kLeft,kRight};
    /// <summary>
    /// kNormal is the enum default, so a new runner starts in normal play.
    /// </summary>
    private enum                        State                           {kNormal,kFallHit,kFall};

    private const float                 kAirDrag                        = 0.1f;
    private const float                 kGroundDrag                     = 5.0f;
    /// <summary>
    /// With no push, the z velocity changes by -z × 5 per second, so at z = 2 it loses 10 units/s
    /// each second toward the centre.
    /// </summary>
    private const float                 kReturnAccelMultiplier          = 5.0f;
    /// <summary>
    /// Inside ±0.5 of z = 0 no return force is applied, so small offsets are left alone.
    /// </summary>
    private const float                 kReturnOffset                   = 0.5f;
    /// <summary>
    /// Once the runner is beyond ±3 on z, a fall is fired.
    /// </summary>
    private const float                 kReturnMaxDis                   = 3.0f;
    private const float                 kJumpVelocity                   = 18.0f;
    /// <summary>
    /// The ground ray starts this high above the runner's feet.
    /// </summary>
    private const float                 kGroundRayOffset                = 0.1f;
    private Actor                       mActor;
    private float                       mPushSpeed;
    /// <summary>
    /// Bitmask for the Default layer only, so the ground ray ignores colliders on every other
    /// layer.
    /// </summary>
    private int                         mDefaultMask;
    /// <summary>
    /// Holds the moves requested by events since the last physics step; FixedNormal consumes and
    /// clears them, and FixedFall discards them.
    /// </summary>
    private List<Move>                  mMoves;
    private Rigidbody                   mRigidbody;
    /// <summary>
    /// Defaults to kLeft, so the first move request goes to the right lane.
    /// </summary>
    private Side                        mSide;
    private State                       mState;
    private Transform                   mTransform;
    private Treadmill                   mTreadmill;
    /// <summary>
    /// Latest belt direction of each lane as announced by the Treadmill, used to choose which way
    /// the runner faces.
    /// </summary>
    private TreadmillPattern.Dir        mLeftDir;
    private TreadmillPattern.Dir        mRightDir;

    private void                        Awake                       ()
    {
        mActor = GetComponent<Actor>();
        mRigidbody = GetComponent<Rigidbody>();
        mTransform = transform;
        mMoves = new List<Move>();
        mDefaultMask = 1 << LayerMask.NameToLayer("Default");
        // Requires a Treadmill in the scene; FindObjectOfType returns null otherwise, and the
        // subscriptions below would then fail.
        mTreadmill = FindObjectOfType<Treadmill>();
        mActor.HandleFall += OnFall;
        mActor.HandleJump += OnJump;
        mActor.HandleMove += OnMove;
        mActor.HandlePush += OnPush;
        mTreadmill.HandleLeftDir += OnLeftDir;
        mTreadmill.HandleRightDir += OnRightDir;
    }
    private void                        FixedUpdate                 ()
    {
        switch (mState)
        {
            case State.kNormal:     FixedNormal();      break;
            case State.kFallHit:    FixedFallHit();     break;
            case State.kFall:       FixedFall();        break;
        }
    }
    private void                        FixedNormal                 ()
    {
        // The ray starts 0.1 above the feet and reaches 0.1 below them, so only Default-layer
        // ground within that band counts as standing.
        bool isGrounded = Physics.Raycast(mTransform.position + Vector3.up * kGroundRayOffset, Vector3.down, kGroundRayOffset * 2.0f, mDefaultMask);
        mRigidbody.drag = isGrounded ? kGroundDrag : kAirDrag;

        Vector3 position = mTransform.position;
        Vector3 velocity = mRigidbody.velocity;
        // Moves are applied in queue order within one step: a jump and a lane change that arrived
        // together both take effect, and each is echoed through FireMoved.
        foreach (Move move in mMoves)
        {
            if (move == Move.kJump)
            {
                velocity.y = kJumpVelocity;
            }
            else
            {
                mSide = move == Move.kLeft ? Side.kLeft : Side.kRight;
                // The lane change is an instant snap of x to -1 or +1, not a glide.
                position.x = mSide == Side.kLeft ? -TreadmillAttachPoint.kLaneOffset : TreadmillAttachPoint.kLaneOffset;
            }
            mActor.FireMoved(move);
        }
        mMoves.Clear();

        // A push carries the runner along the belt; without one it steers back toward its place.
        if (mPushSpeed != 0.0f)
        {
            // The push replaces the z velocity every step instead of adding to it, so a push of
            // -6.5 holds the runner at -6.5 along z.
            velocity.z = mPushSpeed;
        }
        else if (Mathf.Abs(position.z) > kReturnOffset)
        {
            // For example, at z = 1 with a 0.02 s physics step, the z velocity drops by 1 × 5 ×
            // 0.02 = 0.1 per step.
            velocity.z -= position.z * kReturnAccelMultiplier * Time.deltaTime;
        }
        TreadmillPattern.Dir dir = mSide == Side.kLeft ? mLeftDir : mRightDir;
        // A forward belt faces the runner at 0° about y and a reversed one at 180°, judged from
        // the lane the runner is in now.
        mTransform.rotation = Quaternion.Euler(0.0f, dir == TreadmillPattern.Dir.kForward ? 0.0f : 180.0f, 0.0f);
        mTransform.position = position;
        mRigidbody.velocity = velocity;

        // This check comes after the write-back, so a runner pushed past ±3 falls in the same
        // step; FireFall reaches OnFall, which switches the state.
        if (Mathf.Abs(position.z) > kReturnMaxDis)
        {
            mActor.FireFall();
        }
    }
    private void                        FixedFallHit                ()
    {
        mRigidbody.drag = kAirDrag;
        // A one-off bounce at half the jump speed (9 upward) that keeps the z motion and zeroes x.
        mRigidbody.velocity = new Vector3(0.0f, kJumpVelocity * 0.5f, mRigidbody.velocity.z);
        mState = State.kFall;
    }
    private void                        FixedFall                   ()
    {
        mRigidbody.drag = kAirDrag;
        // Clearing the queue on every step drops any jump or move requested after the fall.
        mMoves.Clear();
    }

    private void                        OnDestroy                   ()
    {
        mTreadmill.HandleLeftDir -= OnLeftDir;
        mTreadmill.HandleRightDir -= OnRightDir;
    }
    private void                        OnFall                      ()
    {
        mState = State.kFallHit;
    }
    private void                        OnJump                      ()
    {
        mMoves.Add(Move.kJump);
    }
    private void                        OnLeftDir                   (TreadmillPattern.Dir inDir)
    {
        mLeftDir = inDir;
    }
    private void                        OnMove                      ()
    {
        // A move always asks for the lane opposite the current side, and mSide only changes when
        // FixedNormal applies it, so two taps within one step both request the same lane.
        mMoves.Add(mSide == Side.kLeft ? Move.kRight : Move.kLeft);
    }
    private void                        OnPush                      (float inPush)
    {
        // Stores the latest push; the 0 that ActorPush fires on exit lets the return spring act
        // again.
        mPushSpeed = inPush;
    }
    private void                        OnRightDir                  (TreadmillPattern.Dir inDir)
    {
        mRightDir = inDir;
    }
}
