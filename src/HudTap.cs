/*
 * Hides its own object when the round starts, so whatever it shows is visible only until the first
 * input.
 */
using UnityEngine;

public class                            HudTap                          : MonoBehaviour
{
    private Game                        mGame;

    private void                        Awake                       ()
    {
        mGame = FindObjectOfType<Game>();
        mGame.HandleStart += OnStart;
    }
    private void                        OnStart                     ()
    {
        gameObject.SetActive(false);
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleStart -= OnStart;
    }
}
