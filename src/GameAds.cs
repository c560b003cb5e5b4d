using UnityEngine;

/// <summary>
/// Ties ad handling to game over; OnDestroy is the place to undo what Awake set up.
/// </summary>
public class                            GameAds                     : MonoBehaviour 
{
    private void                        Awake                       ()
    {
    }
    private void                        OnDestroy                   ()
    {
    }
    private void                        OnGameOver                  ()
    {
    }
}
