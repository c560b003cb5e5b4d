using UnityEngine;

/// <summary>
/// mIsClockwise is set in the inspector; mClockwiseMultiplier holds its sign form for Update.
/// </summary>
public class                            PropBackgroundSaw               : MonoBehaviour
{
    public bool                         mIsClockwise;
    private float                       mClockwiseMultiplier;
    private Transform                   mTransform;
    
    private void                        Awake                       ()
    {
    }
    private void                        Update                      ()
    {
    }
}
