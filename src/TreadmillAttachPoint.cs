/*
 * Represents one slot that travels the treadmill line. The constructor builds an inactive
 * GameObject with a NoLinePoint whose mPercent is the given offset and a NoLinePointMover set to
 * kLoop, plus Left and Right children, and then activates it. UpdateAttached keeps each side's
 * obstacle on that side's child, mirrored along the line's z for reversed lanes. When the mover
 * raises HandleEndOfLine, the point raises HandleAttachPointLooped, the owner's cue to Reset it
 * and attach the next row.
 */
using UnityEngine;

public class                            TreadmillAttachPoint            
{
    public delegate                     void OnAction<T>                (T inT);
    public enum                         Side                            {kLeft,kRight};

    /// <summary>
    /// The lanes lie this far either side of the line; the runner's lanes are the same.
    /// </summary>
    public const float                  kLaneOffset                     = 1.0f;

    /// <summary>
    /// TreadmillAttachPoints passes i / 16, so the 16 points start evenly spread; point 4 starts at
    /// 0.25.
    /// </summary>
    private float                       mOffset;
    /// <summary>
    /// Null when that side is empty; Reset and UpdateAttached skip empty sides.
    /// </summary>
    private GameObject                  mAttachedLeftGo;
    private GameObject                  mAttachedRightGo;
    /// <summary>
    /// The lane direction at attach time is kept with the object, so a later pattern change does
    /// not flip obstacles already placed.
    /// </summary>
    private TreadmillPattern.Dir        mAttachedLeftDir;
    private TreadmillPattern.Dir        mAttachedRightDir;
    private Transform                   mAttachedLeftTrans;
    private Transform                   mAttachedRightTrans;
    private Transform                   mLeftTrans;
    private Transform                   mRightTrans;
    private NoLine                      mLine;
    private NoLinePointMover            mLinePointMover;
    
    public event OnAction<TreadmillAttachPoint> HandleAttachPointLooped ;

    /// <summary>
    /// Write-only; the speed goes to the line mover.
    /// </summary>
    public float                        speed
                                        {
                                            set
                                            {
                                                mLinePointMover.mVel = value;
                                            }
                                        }
    
    public                              TreadmillAttachPoint        (float inOffset,NoLine inLine)
    {
        mOffset = inOffset;
        mLine = inLine;
        GameObject pointGo = new GameObject("AttachPoint");
        // Components added to an inactive object get their Awake only on activation, so they start
        // with mLine, mPercent and the mover settings already set.
        pointGo.SetActive(false);
        NoLinePoint linePoint = pointGo.AddComponent<NoLinePoint>();
        linePoint.mLine = mLine;
        linePoint.mIsTransformTranslated = true;
        linePoint.mPercent = mOffset;
        mLinePointMover = pointGo.AddComponent<NoLinePointMover>();
        mLinePointMover.mRepeat = NoLinePointMover.Repeat.kLoop;
        mLinePointMover.HandleEndOfLine += OnEndOfLine;
        mLeftTrans = new GameObject("Left").transform;
        mLeftTrans.parent = pointGo.transform;
        // The children sit ±1 along the point's local x, so they move with the point at lane
        // spacing.
        mLeftTrans.localPosition = new Vector3(-kLaneOffset, 0.0f, 0.0f);
        mRightTrans = new GameObject("Right").transform;
        mRightTrans.parent = pointGo.transform;
        mRightTrans.localPosition = new Vector3(kLaneOffset, 0.0f, 0.0f);
        pointGo.SetActive(true);
    }
    
    public void                         Attach                      (GameObject inGo,TreadmillPattern.Dir inDir,Side inSide)
    {
        if (inSide == Side.kLeft)
        {
            mAttachedLeftGo = inGo;
            mAttachedLeftDir = inDir;
            mAttachedLeftTrans = inGo.transform;
        }
        else
        {
            mAttachedRightGo = inGo;
            mAttachedRightDir = inDir;
            mAttachedRightTrans = inGo.transform;
        }
        // The object is placed at once, without waiting for the next physics step.
        UpdateAttached();
    }
    private void                        OnEndOfLine                 ()
    {
        if (HandleAttachPointLooped != null)
        {
            HandleAttachPointLooped(this);
        }
    }
    public void                         Reset                       ()
    {
        if (mAttachedLeftGo != null)
        {
            mAttachedLeftGo.SetActive(false);
        }
        if (mAttachedRightGo != null)
        {
            mAttachedRightGo.SetActive(false);
        }
        // The references are dropped, so UpdateAttached stops moving the hidden objects.
        mAttachedLeftGo = null;
        mAttachedRightGo = null;
        mAttachedLeftTrans = null;
        mAttachedRightTrans = null;
    }
    /// <summary>
    /// A reversed side runs the other way: its object takes the point mirrored about the middle
    /// of the line.
    /// </summary>
    private Vector3                     Place                       (Vector3 inPosition,TreadmillPattern.Dir inDir)
    {
        // The mirror works in the line's local space, so it is about the line's own z = 0 wherever
        // the line sits; local z = 2.5 on a reversed lane becomes -2.5.
        Vector3 local = mLine.transform.InverseTransformPoint(inPosition);
        if (inDir == TreadmillPattern.Dir.kReverse)
        {
            local.z = -local.z;
        }
        return mLine.transform.TransformPoint(local);
    }
    /// <summary>
    /// TreadmillAttachPoints calls this every physics step, and Attach calls it too.
    /// </summary>
    public void                         UpdateAttached              ()
    {
        if (mAttachedLeftGo != null)
        {
            mAttachedLeftTrans.position = Place(mLeftTrans.position, mAttachedLeftDir);
        }
        if (mAttachedRightGo != null)
        {
            mAttachedRightTrans.position = Place(mRightTrans.position, mAttachedRightDir);
        }
    }
}
