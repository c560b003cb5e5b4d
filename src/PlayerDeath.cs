using UnityEngine;

/// <summary>
/// Connects the actor's death, or the GameOver a fall posts, to the Game, meaning game over; the
/// round ends once, whichever comes first.
/// </summary>
public class                            PlayerDeath                     : MonoBehaviour
{
    private bool                        mIsGameOver;
    private Game                        mGame;

    private void                        Awake                       ()
    {
        mGame = FindObjectOfType<Game>();
        GetComponent<Actor>().HandleDeath += OnDeath;
        NoGameManager.sInstance.HandleGameMessage += OnGameMessage;
    }
    private void                        OnDestroy                   ()
    {
        if (NoGameManager.sInstance != null)
        {
            NoGameManager.sInstance.HandleGameMessage -= OnGameMessage;
        }
    }
    private void                        OnGameMessage               (object[] inArgs)
    {
        if (inArgs.Length > 0 && inArgs[0] is EventID && (EventID)inArgs[0] == EventID.GameOver)
        {
            OnDeath();
        }
    }
    private void                        OnDeath                     ()
    {
        if (!mIsGameOver)
        {
            mIsGameOver = true;
            mGame.FireGameOver();
        }
    }
}
