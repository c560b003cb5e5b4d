using UnityEngine;

/// <summary>
/// A plain class, not a MonoBehaviour, so it has no Unity callbacks; its owner must drive
/// UpdateAttached.
/// </summary>
public class                            TreadmillAttachPoint            
{
    public delegate                     void OnAction<T>                (T inT);
    public enum                         Side                            {kLeft,kRight};

    /// <summary>
    /// Starting position along the NoLine, passed in from the constructor.
    /// </summary>
    private float                       mOffset;
    /// <summary>
    /// Each side holds its own attached object, direction and transform, so both lanes can share
    /// one point.
    /// </summary>
    private GameObject                  mAttachedLeftGo;
    private GameObject                  mAttachedRightGo;
    private TreadmillPattern.Dir        mAttachedLeftDir;
    private TreadmillPattern.Dir        mAttachedRightDir;
    private Transform                   mAttachedLeftTrans;
    private Transform                   mAttachedRightTrans;
    private Transform                   mLeftTrans;
    private Transform                   mRightTrans;
    private NoLinePointMover            mLinePointMover;
    
    public event OnAction<TreadmillAttachPoint> HandleAttachPointLooped ;

    /// <summary>
    /// Write-only; the speed is meant to go to the line mover.
    /// </summary>
    public float                        speed
                                        {
                                            set
                                            {
                                            }
                                        }
    
    public                              TreadmillAttachPoint        (float inOffset,NoLine inLine)
    {
    }
    
    /// <summary>
    /// inSide chooses which pair of Left or Right fields gets the object.
    /// </summary>
    public void                         Attach                      (GameObject inGo,TreadmillPattern.Dir inDir,Side inSide)
    {
    }
    /// <summary>
    /// The point loops when it reaches the end of the line.
    /// </summary>
    private void                        OnEndOfLine                 ()
    {
    }
    /// <summary>
    /// Reset is what lets a looped point be reused for the next row.
    /// </summary>
    public void                         Reset                       ()
    {
    }
    /// <summary>
    /// Should be called every physics step, or attached objects lag behind the point.
    /// </summary>
    public void                         UpdateAttached              ()
    {
    }
}
