using UnityEngine;

/// <summary>
/// OnStart responds to the game-start event.
/// </summary>
public class                            HudTap                          : MonoBehaviour
{
    private void                        Awake                       ()
    {
    }
    private void                        OnStart                     ()
    {
    }
}
