using UnityEngine;

/// <summary>
/// mIsClockwise is set in the inspector; mClockwiseMultiplier holds its sign form for Update.
/// The saw turns about its forward axis, clockwise as seen looking along that axis when
/// mIsClockwise is set.
/// </summary>
public class                            PropBackgroundSaw               : MonoBehaviour
{
    /// <summary>
    /// Degrees per second.
    /// </summary>
    private const float                 kRate                           = 90.0f;
    public bool                         mIsClockwise;
    private float                       mClockwiseMultiplier;
    private Transform                   mTransform;
    
    private void                        Awake                       ()
    {
        mTransform = transform;
        mClockwiseMultiplier = mIsClockwise ? -1.0f : 1.0f;
    }
    private void                        Update                      ()
    {
        mTransform.Rotate(Vector3.forward * kRate * mClockwiseMultiplier * Time.deltaTime);
    }
}
