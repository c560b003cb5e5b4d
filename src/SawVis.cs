using UnityEngine;

/// <summary>
/// A negative rate spins the blade in the opposite direction to a positive one, at 400 degrees per
/// second.
/// </summary>
public class                            SawVis                          : MonoBehaviour
{
    private const float                 kRate                           = -400.0f;
    private Transform                   mBladeTrans;

    private void                        Awake                       ()
    {
    }
    private void                        Update                      ()
    {
    }
}
