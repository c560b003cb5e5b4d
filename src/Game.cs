/*
 * Acts as the event hub for game flow, found by other components through FindObjectOfType.
 * GameStart fires Start on the first input and PlayerPoints fires AddPoints. GameScore turns the
 * points into ScoreChanged and, at the GameOver that PlayerDeath fires, into HighScore. HUD, ad
 * and input components listen to these events. RequestScore lets a caller read the score that
 * GameScore keeps, through a ref argument.
 */
using UnityEngine;

public class                            Game                            : MonoBehaviour
{
    public delegate                     void OnAction                   ();
    public delegate                     void OnAction<T>                (T inT);
    public delegate                     void OnRequest<T>               (ref T inT);
    
    public event OnAction               HandleGameOver;
    public event OnAction               HandleStart;
    public event OnAction<int>          HandleAddPoints;
    public event OnAction<int>          HandleHighScore;
    public event OnAction<int>          HandleScoreChanged;
    /// <summary>
    /// This is a request event: the handler writes into the caller's variable, and with no handler
    /// that variable keeps its value.
    /// </summary>
    public event OnRequest<int>         HandleScoreRequest;
    
    /// <summary>
    /// Each Fire raises the event of the same name; RequestScore passes its ref to every listener.
    /// </summary>
    public void                         FireAddPoints               (int inPoints)
    {
        if (HandleAddPoints != null)
        {
            HandleAddPoints(inPoints);
        }
    }
    public void                         FireGameOver                ()
    {
        if (HandleGameOver != null)
        {
            HandleGameOver();
        }
    }
    public void                         FireHighScore               (int inScore)
    {
        if (HandleHighScore != null)
        {
            HandleHighScore(inScore);
        }
    }
    public void                         FireStart                   ()
    {
        if (HandleStart != null)
        {
            HandleStart();
        }
    }
    public void                         FireScoreChanged            (int inScore)
    {
        if (HandleScoreChanged != null)
        {
            HandleScoreChanged(inScore);
        }
    }
    public void                         RequestScore                (ref int inScore)
    {
        if (HandleScoreRequest != null)
        {
            HandleScoreRequest(ref inScore);
        }
    }
}
