/*
 * Serves as an event hub for one actor: trigger volumes and input components call its Fire
 * methods, and sibling components such as ActorPhysics, ActorPoints and the particle and animation
 * components subscribe in their Awake to react. Each Fire method invokes its event only if a
 * handler is subscribed, so firing with no listeners does nothing. RequestPoints works the other
 * way round: it passes a ref int through the handlers so that a listener can fill in a value the
 * caller then reads, as PlayerPoints does when an actor leaves its trigger.
 */
using UnityEngine;

public class Actor : MonoBehaviour
{
    public delegate                     void OnAction();
    public delegate                     void OnAction<T>            (T inT);
    /// <summary>
    /// OnRequest lets a handler write back through the ref argument; with no handler the caller's
    /// value is left as it was.
    /// </summary>
    public delegate                     void OnRequest<T>           (ref T inT);

    public event OnAction               HandleDeath;
    public event OnAction               HandleFall;
    public event OnAction               HandleJump;
    public event OnAction               HandleMove;
    /// <summary>
    /// HandleMoved carries the move ActorPhysics has just applied, unlike HandleMove, which only
    /// asks for a lane change.
    /// </summary>
    public event OnAction<ActorPhysics.Move> HandleMoved;
    public event OnAction<float>        HandlePush;
    public event OnRequest<int>         HandlePointsRequest;
    public event OnAction<Transform>    HandleJumpTransform;

    public string                       mName;

    /// <summary>
    /// Each Fire method raises the event of the same name when it has listeners.
    /// </summary>
    public void                         FireDeath                   ()
    {
        if (HandleDeath != null)
        {
            HandleDeath();
        }
    }
    public void                         FireFall                    ()
    {
        if (HandleFall != null)
        {
            HandleFall();
        }
    }
    public void                         FireJump                    ()
    {
        if (HandleJump != null)
        {
            HandleJump();
        }
    }
    public void                         FireJumpTransform           (Transform inTransform)
    {
        if (HandleJumpTransform != null)
        {
            HandleJumpTransform(inTransform);
        }
    }
    public void                         FireMove                    ()
    {
        if (HandleMove != null)
        {
            HandleMove();
        }
    }
    public void                         FireMoved                   (ActorPhysics.Move inMove)
    {
        if (HandleMoved != null)
        {
            HandleMoved(inMove);
        }
    }
    public void                         FirePush                    (float inPush)
    {
        if (HandlePush != null)
        {
            HandlePush(inPush);
        }
    }
    /// <summary>
    /// Each listener in turn sees and may overwrite the caller's value.
    /// </summary>
    public void                         RequestPoints               (ref int inPoints)
    {
        if (HandlePointsRequest != null)
        {
            HandlePointsRequest(ref inPoints);
        }
    }
}
