using UnityEngine;

/// <summary>
/// Raises a single input event; game start and controls both listen for it.
/// </summary>
public class                            Player                          : MonoBehaviour
{
    public delegate                     void OnAction                   ();
    public delegate                     void OnAction<T>                (T inT);

    public event OnAction               HandleInput                     ;

    /// <summary>
    /// The body is empty, so HandleInput is not raised from here.
    /// </summary>
    public void                         FireInput                   ()
    {
    }

    private void                        Awake                       ()
    {
    }
}
