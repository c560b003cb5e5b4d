using UnityEngine;

/// <summary>
/// Game-wide event hub; it mirrors Actor's delegate pattern for score and lifecycle.
/// </summary>
public class                            Game                            : MonoBehaviour
{
    public delegate                     void OnAction                   ();
    public delegate                     void OnAction<T>                (T inT);
    public delegate                     void OnRequest<T>               (ref T inT);
    
    public event OnAction               HandleGameOver;
    public event OnAction               HandleStart;
    /// <summary>
    /// HandleAddPoints carries a change in score, while HandleScoreChanged carries the new total.
    /// </summary>
    public event OnAction<int>          HandleAddPoints;
    public event OnAction<int>          HandleHighScore;
    public event OnAction<int>          HandleScoreChanged;
    /// <summary>
    /// A ref request lets a listener fill in the current score without holding a reference to
    /// GameScore.
    /// </summary>
    public event OnRequest<int>         HandleScoreRequest;
    
    /// <summary>
    /// All Fire and Request bodies here are empty, so they raise nothing.
    /// </summary>
    public void                         FireAddPoints               (int inPoints)
    {
    }
    public void                         FireGameOver                ()
    {
    }
    public void                         FireHighScore               (int inScore)
    {
    }
    public void                         FireStart                   ()
    {
    }
    public void                         FireScoreChanged            (int inScore)
    {
    }
    public void                         RequestScore                (ref int inScore)
    {
    }
}
