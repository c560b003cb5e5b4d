using UnityEngine;

/// <summary>
/// Hub for one actor's events; other components subscribe to these instead of referencing each
/// other.
/// </summary>
public class Actor : MonoBehaviour
{
    public delegate                     void OnAction();
    public delegate                     void OnAction<T>            (T inT);
    /// <summary>
    /// Request delegates pass by ref, so each handler can read or overwrite the value the caller
    /// supplied.
    /// </summary>
    public delegate                     void OnRequest<T>           (ref T inT);

    public event OnAction               HandleDeath;
    public event OnAction               HandleFall;
    public event OnAction               HandleJump;
    public event OnAction               HandleMove;
    public event OnAction<ActorPhysics.Move> HandleMoved;
    public event OnAction<float>        HandlePush;
    /// <summary>
    /// Every subscriber sees the same ref int in turn, so the last handler to write it decides the
    /// result.
    /// </summary>
    public event OnRequest<int>         HandlePointsRequest;
    public event OnAction<Transform>    HandleJumpTransform;

    public string                       mName;

    /// <summary>
    /// Each Fire method goes with the event of the same name; its body is empty, so calling it
    /// currently does nothing.
    /// </summary>
    public void                         FireDeath                   ()
    {
    }
    public void                         FireFall                    ()
    {
    }
    public void                         FireJump                    ()
    {
    }
    public void                         FireJumpTransform           (Transform inTransform)
    {
    }
    public void                         FireMove                    ()
    {
    }
    public void                         FireMoved                   (ActorPhysics.Move inMove)
    {
    }
    public void                         FirePush                    (float inPush)
    {
    }
    /// <summary>
    /// The caller's value comes back unchanged because the body is empty.
    /// </summary>
    public void                         RequestPoints               (ref int inPoints)
    {
    }
}
