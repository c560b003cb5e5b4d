/*
 * Spins the child Blade about its own forward axis at 400 degrees per second, turning the opposite
 * way to a positive Rotate.
 */
using UnityEngine;

public class                            SawVis                          : MonoBehaviour
{
    private const float                 kRate                           = -400.0f;
    private Transform                   mBladeTrans;

    private void                        Awake                       ()
    {
        mBladeTrans = transform.Find("Blade");
    }
    private void                        Update                      ()
    {
        mBladeTrans.Rotate(Vector3.forward * kRate * Time.deltaTime);
    }
}
