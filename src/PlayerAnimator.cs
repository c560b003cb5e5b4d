/*
 * Chooses the runner model's animation. Actor moves play Jump, JumpLeft or JumpRight and record
 * the lane. When the model fires its flip or sideways-jump end event, a run clip is chosen from
 * that lane and the lane's belt direction, which the Treadmill announces for each side. A fall
 * plays Fall.
 */
using UnityEngine;

public class                            PlayerAnimator                  : MonoBehaviour
{
    private enum                        Side                            {kLeft,kRight};
    private Animator                    mAnimator;
    private PlayerClipEvents            mClipEvents;
    private Treadmill                   mTreadmill;
    /// <summary>
    /// Starts as kLeft, as in ActorPhysics, so run clips before any move use the left lane.
    /// </summary>
    private Side                        mSide;
    private TreadmillPattern.Dir        mLeftTreadDir;
    private TreadmillPattern.Dir        mRightTreadDir;
    
    void                                Awake                   ()
    {
        Transform model = transform.Find("Model");
        Actor actor = GetComponent<Actor>();
        mAnimator = model.GetComponent<Animator>();
        mClipEvents = model.GetComponent<PlayerClipEvents>();
        mTreadmill = FindObjectOfType<Treadmill>();
        actor.HandleFall += OnFall;
        actor.HandleMoved += OnMoved;
        mTreadmill.HandleLeftDir += OnLeftTreadDir;
        mTreadmill.HandleRightDir += OnRightTreadDir;
        // All three clip-end events lead back to running.
        mClipEvents.HandleFlipEnd += PlayRun;
        mClipEvents.HandleJumpLeftEnd += PlayRun;
        mClipEvents.HandleJumpRightEnd += PlayRun;
    }
    private void                        OnDestroy                   ()
    {
        mTreadmill.HandleLeftDir -= OnLeftTreadDir;
        mTreadmill.HandleRightDir -= OnRightTreadDir;
        mClipEvents.HandleFlipEnd -= PlayRun;
        mClipEvents.HandleJumpLeftEnd -= PlayRun;
        mClipEvents.HandleJumpRightEnd -= PlayRun;
    }
    private void                        OnFall                      ()
    {
        mAnimator.Play("Fall");
    }
    private void                        OnMoved                     (ActorPhysics.Move inMove)
    {
        switch (inMove)
        {
            // A plain jump leaves mSide unchanged, so the run clip after it stays in the current
            // lane.
            case ActorPhysics.Move.kJump:
                mAnimator.Play("Jump");
                break;
            case ActorPhysics.Move.kLeft:
                mSide = Side.kLeft;
                mAnimator.Play("JumpLeft");
                break;
            case ActorPhysics.Move.kRight:
                mSide = Side.kRight;
                mAnimator.Play("JumpRight");
                break;
        }
    }
    private void                        OnLeftTreadDir              (TreadmillPattern.Dir inDir)
    {
        mLeftTreadDir = inDir;
    }
    private void                        OnRightTreadDir             (TreadmillPattern.Dir inDir)
    {
        mRightTreadDir = inDir;
    }
    private void                        PlayRun                     ()
    {
        TreadmillPattern.Dir dir = mSide == Side.kLeft ? mLeftTreadDir : mRightTreadDir;
        // The clip name is built from lane and direction: the left lane on a reversed belt gives
        // "RunLeftReverse", and the right lane going forward gives "RunRight".
        mAnimator.Play((mSide == Side.kLeft ? "RunLeft" : "RunRight") + (dir == TreadmillPattern.Dir.kForward ? "" : "Reverse"));
    }
}
