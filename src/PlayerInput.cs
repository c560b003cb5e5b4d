using UnityEngine;

/// <summary>
/// Handles input polling; the game-over handler is where input stops.
/// </summary>
public class                            PlayerInput                     : MonoBehaviour
{
    private Player                      mPlayer;

    private void                        Awake                       ()
    {
    }
    private void                        OnGameOver                  ()
    {
    }
    private void                        OnDownArrow                 ()
    {
    }
    private void                        Update                      ()
    {
    }
}
