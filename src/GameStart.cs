/*
 * Starts the round on the player's first input; the handler unsubscribes itself before firing
 * Game.Start, so later inputs do not fire it again.
 */
using UnityEngine;

public class                            GameStart                       : MonoBehaviour
{
    private Game                        mGame;
    private Player                      mPlayer;
    
    private void                        Awake                       ()
    {
        mGame = GetComponent<Game>();
        mPlayer = FindObjectOfType<Player>();
        mPlayer.HandleInput += OnPlayerInput;
    }
    private void                        OnPlayerInput               ()
    {
        mPlayer.HandleInput -= OnPlayerInput;
        mGame.FireStart();
    }
}
