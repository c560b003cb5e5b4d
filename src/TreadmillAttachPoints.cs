/*
 * Builds 16 attach points spread along the child Line at 0, 1/16 and so on up to 15/16, and drives
 * them. Each physics step it updates their attached objects, each speed event is forwarded to
 * every point, and each point's loop is relayed to the Treadmill. It also answers attach-point
 * requests with its array.
 */
using UnityEngine;

public class                            TreadmillAttachPoints           : MonoBehaviour 
{
    private const int                   kCount                          = 16;
    private TreadmillAttachPoint[]      mPoints;
    private Treadmill                   mTreadmill;

    private void                        Awake                       ()
    {
        mTreadmill = GetComponent<Treadmill>();
        NoLine line = transform.Find("Line").GetComponent<NoLine>();
        mPoints = new TreadmillAttachPoint[kCount];
        for (int i = 0; i < kCount; ++i)
        {
            // The cast matters: integer division i / kCount would give 0 for every i below 16.
            mPoints[i] = new TreadmillAttachPoint((float)i / kCount, line);
            if (i == 0)
            {
                // Point 0 gets OnFirstLooped, which forwards to OnPointLooped, so every point is
                // relayed the same way.
                mPoints[i].HandleAttachPointLooped += OnFirstLooped;
            }
            else
            {
                mPoints[i].HandleAttachPointLooped += OnPointLooped;
            }
        }
        mTreadmill.HandleAttachPointsRequest += OnAttachPointsRequest;
        mTreadmill.HandleSpeed += OnSpeed;
    }
    private void                        OnFirstLooped               (TreadmillAttachPoint inPoint)
    {
        OnPointLooped(inPoint);
    }
    private void                        OnAttachPointsRequest       (ref TreadmillAttachPoint[] inPoints)
    {
        inPoints = mPoints;
    }
    private void                        OnSpeed                     (float inSpeed)
    {
        foreach (TreadmillAttachPoint point in mPoints)
        {
            point.speed = inSpeed;
        }
    }
    private void                        OnPointLooped               (TreadmillAttachPoint inPoint)
    {
        mTreadmill.FireAttachPointLooped(inPoint);
    }
    private void                        FixedUpdate                 ()
    {
        foreach (TreadmillAttachPoint point in mPoints)
        {
            point.UpdateAttached();
        }
    }
}
