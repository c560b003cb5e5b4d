using UnityEngine;

/// <summary>
/// Owns a fixed ring of 16 points and passes their events on through Treadmill.
/// </summary>
public class                            TreadmillAttachPoints           : MonoBehaviour 
{
    /// <summary>
    /// The number of rows on the belt at once; changing it changes the spacing between points.
    /// </summary>
    private const int                   kCount                          = 16;
    private TreadmillAttachPoint[]      mPoints;
    private Treadmill                   mTreadmill;

    private void                        Awake                       ()
    {
    }
    /// <summary>
    /// OnFirstLooped is kept separate from OnPointLooped for the first point.
    /// </summary>
    private void                        OnFirstLooped               (TreadmillAttachPoint inT)
    {
    }
    private void                        OnAttachPointsRequest       (ref TreadmillAttachPoint[] inPoints)
    {
    }
    private void                        OnSpeed                     (float inSpeed)
    {
    }
    private void                        OnPointLooped               (TreadmillAttachPoint inPoint)
    {
    }
    /// <summary>
    /// Drives every point's UpdateAttached on the physics step.
    /// </summary>
    private void                        FixedUpdate                 ()
    {
    }
}
