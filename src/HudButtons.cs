using UnityEngine;

/// <summary>
/// Game-over buttons; it keeps its own copy of the score for the button actions.
/// </summary>
public class                            HudButtons                      : MonoBehaviour
{
    private Game                        mGame;
    /// <summary>
    /// A single root object, so the buttons are shown and hidden together.
    /// </summary>
    private GameObject                  mButtonsGo;
    private int                         mScore;
    
    private void                        Awake                       ()
    {
    }
    private void                        OnGameOver                  ()
    {
    }
    private void                        OnPlayClick                 ()
    {
    }
    private void                        OnShareClick                ()
    {
    }
    /// <summary>
    /// GC is used here as it stands in the name.
    /// </summary>
    private void                        OnGCClick                   ()
    {
    }
    private void                        OnMoreClick                 ()
    {
    }
}
