/*
 * Turns player presses into Player input events: Update checks the left mouse button and new
 * touches, and a NoKey handler covers the down arrow. At game over the component disables itself,
 * which stops Update, and drops the key handler.
 */
using UnityEngine;

public class                            PlayerInput                     : MonoBehaviour
{
    private Game                        mGame;
    private Player                      mPlayer;

    private void                        Awake                       ()
    {
        mPlayer = GetComponent<Player>();
        mGame = FindObjectOfType<Game>();
        mGame.HandleGameOver += OnGameOver;
        NoKey.AddEvent(KeyCode.DownArrow, NoKey.Type.kDown, OnDownArrow);
    }
    private void                        OnGameOver                  ()
    {
        enabled = false;
        NoKey.RemoveEvent(KeyCode.DownArrow, NoKey.Type.kDown, OnDownArrow);
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleGameOver -= OnGameOver;
        NoKey.RemoveEvent(KeyCode.DownArrow, NoKey.Type.kDown, OnDownArrow);
    }
    private void                        OnDownArrow                 ()
    {
        mPlayer.FireInput();
    }
    private void                        Update                      ()
    {
        // All presses are ORed together, so a click plus several new touches in the same frame
        // fire input only once.
        bool isPressed = Input.GetMouseButtonDown(0);
        foreach (Touch touch in Input.touches)
        {
            isPressed |= touch.phase == TouchPhase.Began;
        }
        if (isPressed)
        {
            mPlayer.FireInput();
        }
    }
}
