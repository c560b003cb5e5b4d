using UnityEngine;

/// <summary>
/// Connects the actor's death to the Game, meaning game over.
/// </summary>
public class                            PlayerDeath                     : MonoBehaviour
{
    private Game                        mGame;

    private void                        Awake                       ()
    {
    }
    private void                        OnDeath                     ()
    {
    }
}
