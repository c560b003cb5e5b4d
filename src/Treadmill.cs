/*
 * Acts as the event hub for the treadmill. TreadmillPatternRunner fires speed, per-lane direction
 * and push changes, which ActorPhysics, PlayerAnimator, the props, the sounds and the tread
 * visuals listen to. TreadmillAttachPoints relays each attach point that reaches the end of the
 * line as AttachPointLooped, and the runner answers it by attaching the next row.
 * RequestAttachPoints returns the attach-point array through its ref argument.
 */
using UnityEngine;

public class                            Treadmill                       : MonoBehaviour
{
    public delegate                     void OnAction<T>                (T inT);
    public delegate                     void OnRequest<T>               (ref T inT);

    public event OnAction<float>        HandleSpeed                     ;
    /// <summary>
    /// For every new pattern, left is fired before right; PropLight waits for both, whatever the
    /// order.
    /// </summary>
    public event OnAction<TreadmillPattern.Dir> HandleLeftDir           ;
    public event OnAction<TreadmillPattern.Dir> HandleRightDir          ;
    public event OnAction<TreadmillPattern.Push> HandleLeftPush         ;
    public event OnAction<TreadmillPattern.Push> HandleRightPush        ;
    public event OnAction<TreadmillAttachPoint> HandleAttachPointLooped;
    /// <summary>
    /// With no listener, the caller's array is left as it was.
    /// </summary>
    public event OnRequest<TreadmillAttachPoint[]> HandleAttachPointsRequest;

    /// <summary>
    /// Each Fire raises the event of the same name; RequestAttachPoints passes its ref to every listener.
    /// </summary>
    public void                         FireAttachPointLooped       (TreadmillAttachPoint inPoint)
    {
        if (HandleAttachPointLooped != null)
        {
            HandleAttachPointLooped(inPoint);
        }
    }
    public void                         FireSpeed                   (float inSpeed)
    {
        if (HandleSpeed != null)
        {
            HandleSpeed(inSpeed);
        }
    }
    public void                         FireLeftDir                 (TreadmillPattern.Dir inDir)
    {
        if (HandleLeftDir != null)
        {
            HandleLeftDir(inDir);
        }
    }
    public void                         FireLeftPush                (TreadmillPattern.Push inPush)
    {
        if (HandleLeftPush != null)
        {
            HandleLeftPush(inPush);
        }
    }
    public void                         FireRightDir                (TreadmillPattern.Dir inDir)
    {
        if (HandleRightDir != null)
        {
            HandleRightDir(inDir);
        }
    }
    public void                         FireRightPush               (TreadmillPattern.Push inPush)
    {
        if (HandleRightPush != null)
        {
            HandleRightPush(inPush);
        }
    }
    public void                         RequestAttachPoints         (ref TreadmillAttachPoint[] inPoints)
    {
        if (HandleAttachPointsRequest != null)
        {
            HandleAttachPointsRequest(ref inPoints);
        }
    }
}
