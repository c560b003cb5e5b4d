/*
 * Acts as the player's input event hub. PlayerInput fires Input on clicks, touches or the down
 * arrow. GameStart listens to start the round, and PlayerControl listens to request lane changes.
 */
using UnityEngine;

public class                            Player                          : MonoBehaviour
{
    public delegate                     void OnAction                   ();
    public delegate                     void OnAction<T>                (T inT);

    public event OnAction               HandleInput                     ;

    /// <summary>
    /// Raises HandleInput when it has listeners.
    /// </summary>
    public void                         FireInput                   ()
    {
        if (HandleInput != null)
        {
            HandleInput();
        }
    }

    private void                        Awake                       ()
    {
    }
}
