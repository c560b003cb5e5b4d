using UnityEngine;
using System.Linq;

/// <summary>
/// Moves the tread visuals in LateUpdate, after the physics and movement of this frame.
/// </summary>
public class                            TreadmillVisTread               : MonoBehaviour
{
    /// <summary>
    /// The belt's top runs from +kHalfLength to -kHalfLength along z; the segments wrap round
    /// within it.
    /// </summary>
    public const float                  kHalfLength                     = 4.0f;
    /// <summary>
    /// Units per second for each unit of speed: attach points go round the belt's 28-unit loop at
    /// 0.01 of it a second for each unit, so the treads keep pace with the obstacles on top.
    /// </summary>
    private const float                 kRate                           = 0.28f;
    private float                       mSpeed;
    private Treadmill                   mTreadmill;
    private TreadmillPattern.Dir        mLeftDir;
    private TreadmillPattern.Dir        mRightDir;
    /// <summary>
    /// There is one array of tread segments for each side, so the two sides can scroll in opposite
    /// directions.
    /// </summary>
    private Transform[]                 mLeftTreadTrans;
    private Transform[]                 mRightTreadTrans;

    private void                        Awake                           ()
    {
        mTreadmill = GetComponent<Treadmill>();
        mLeftTreadTrans = transform.Find("TreadLeft").Cast<Transform>().ToArray();
        mRightTreadTrans = transform.Find("TreadRight").Cast<Transform>().ToArray();
        mTreadmill.HandleSpeed += OnSpeed;
        mTreadmill.HandleLeftDir += OnLeftDir;
        mTreadmill.HandleRightDir += OnRightDir;
    }
    private void                        LateUpdate                      ()
    {
        Scroll(mLeftTreadTrans, mLeftDir);
        Scroll(mRightTreadTrans, mRightDir);
    }
    private void                        OnLeftDir                       (TreadmillPattern.Dir inDir)
    {
        mLeftDir = inDir;
    }
    private void                        OnRightDir                      (TreadmillPattern.Dir inDir)
    {
        mRightDir = inDir;
    }
    private void                        OnSpeed                         (float inSpeed)
    {
        mSpeed = inSpeed;
    }
    /// <summary>
    /// kForward moves the segments toward -z, kReverse toward +z.
    /// </summary>
    private void                        Scroll                          (Transform[] inTreadTrans,TreadmillPattern.Dir inDir)
    {
        float step = mSpeed * kRate * Time.deltaTime * (inDir == TreadmillPattern.Dir.kForward ? -1.0f : 1.0f);
        foreach (Transform treadTrans in inTreadTrans)
        {
            Vector3 position = treadTrans.localPosition;
            position.z = Mathf.Repeat(position.z + step + kHalfLength, 2.0f * kHalfLength) - kHalfLength;
            treadTrans.localPosition = position;
        }
    }
}
