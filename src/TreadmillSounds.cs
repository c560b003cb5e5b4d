using UnityEngine;

/// <summary>
/// mPushCount counts the sides that are pushing now, from 0 to 2; the fan sound is on while it is
/// above zero.
/// </summary>
public class                            TreadmillSounds                 : MonoBehaviour
{
    private AudioSource                 mFanAudio;
    private int                         mPushCount                      = 0;
    private Transform                   mFanTrans;
    private TreadmillPattern.Push       mLeftPush;
    private TreadmillPattern.Push       mRightPush;
    
    private void                        Awake                           ()
    {
    }
    /// <summary>
    /// Start runs after every Awake, so references set up in other components' Awake already exist.
    /// </summary>
    private void                        Start                          ()
    {
    }
    /// <summary>
    /// EvaluateFan runs after each change of side push and recomputes mPushCount.
    /// </summary>
    private void                        EvaluateFan                     ()
    {
    }
    private void                        OnLeftPush                      (TreadmillPattern.Push inT)
    {
    }
    private void                        OnRightPush                     (TreadmillPattern.Push inT)
    {
    }
    private void                        OnStart                         ()
    {
    }
}
