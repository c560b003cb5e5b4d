using UnityEngine;

/// <summary>
/// OnReturn is the hook that restarts the game.
/// </summary>
public class                            GameReload                  : MonoBehaviour
{
    private void                        Awake                       ()
    {
    }
    private void                        OnReturn                    ()
    {
    }
}
