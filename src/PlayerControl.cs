using UnityEngine;

/// <summary>
/// Turns Player input into Actor actions, using the Rigidbody and Transform.
/// </summary>
public class                            PlayerControl                   : MonoBehaviour
{
    private Actor                       mActor;
    private Player                      mPlayer;
    private Rigidbody                   mRigidbody;
    private Transform                   mTransform;
    
    private void                        Awake                       ()
    {
    }
    private void                        OnInput                     ()
    {
    }
}
