/*
 * Links input to movement: once the Game fires Start, each player input fires a move request on
 * the same object's Actor, and ActorPhysics turns that request into a lane change.
 */
using UnityEngine;

public class                            PlayerControl                   : MonoBehaviour
{
    private Actor                       mActor;
    private Game                        mGame;
    private Player                      mPlayer;
    private Rigidbody                   mRigidbody;
    private Transform                   mTransform;
    
    private void                        Awake                       ()
    {
        mActor = GetComponent<Actor>();
        mPlayer = GetComponent<Player>();
        mRigidbody = GetComponent<Rigidbody>();
        mTransform = transform;
        mGame = FindObjectOfType<Game>();
        mGame.HandleStart += OnGameStart;
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleStart -= OnGameStart;
    }
    /// <summary>
    /// Input steers only once the round has started, so the input that starts it does not move.
    /// </summary>
    private void                        OnGameStart                 ()
    {
        // Adding to HandleInput while it is being raised does not change that raise, because a
        // delegate's invocation list is fixed when it is invoked; so the tap that started the
        // round is not replayed as a move.
        mPlayer.HandleInput += OnInput;
    }
    private void                        OnInput                     ()
    {
        mActor.FireMove();
    }
}
