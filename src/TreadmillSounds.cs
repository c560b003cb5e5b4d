/*
 * Plays the fan sound while either lane has a push. It listens to the Treadmill's push events only
 * from game start and records each side's push. EvaluateFan then stops the sound when both sides
 * are kNone, or starts it when any push is active and the sound is not already playing.
 */
using UnityEngine;

public class                            TreadmillSounds                 : MonoBehaviour
{
    private AudioSource                 mFanAudio;
    /// <summary>
    /// Number of sides pushing, from 0 to 2; only zero versus non-zero matters, so one side or two
    /// sides give the same sound.
    /// </summary>
    private int                         mPushCount                      = 0;
    private Transform                   mFanTrans;
    private TreadmillPattern.Push       mLeftPush;
    private TreadmillPattern.Push       mRightPush;
    private Game                        mGame;
    
    private void                        Awake                           ()
    {
        mFanTrans = transform.Find("FanAudio");
        mFanAudio = mFanTrans.GetComponent<AudioSource>();
        mGame = FindObjectOfType<Game>();
    }
    /// <summary>
    /// Start runs after every Awake and listens for the start of the round.
    /// </summary>
    private void                        Start                          ()
    {
        mGame.HandleStart += OnStart;
    }
    private void                        EvaluateFan                     ()
    {
        mPushCount = (mLeftPush != TreadmillPattern.Push.kNone ? 1 : 0) + (mRightPush != TreadmillPattern.Push.kNone ? 1 : 0);
        if (mPushCount == 0)
        {
            mFanAudio.Stop();
        }
        else if (!mFanAudio.isPlaying)
        {
            mFanAudio.Play();
        }
    }
    private void                        OnDestroy                       ()
    {
        mGame.HandleStart -= OnStart;
    }
    private void                        OnLeftPush                      (TreadmillPattern.Push inPush)
    {
        mLeftPush = inPush;
        EvaluateFan();
    }
    private void                        OnRightPush                     (TreadmillPattern.Push inPush)
    {
        mRightPush = inPush;
        EvaluateFan();
    }
    /// <summary>
    /// The pushes are heard from the start of the round.
    /// </summary>
    private void                        OnStart                         ()
    {
        Treadmill treadmill = GetComponent<Treadmill>();
        treadmill.HandleLeftPush += OnLeftPush;
        treadmill.HandleRightPush += OnRightPush;
    }
}
