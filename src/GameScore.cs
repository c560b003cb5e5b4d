using UnityEngine;

/// <summary>
/// Tracks the score and one achievement for each threshold: 1, 10, 25, 50 and 100.
/// </summary>
public class                            GameScore                       : MonoBehaviour
{
    /// <summary>
    /// A flag that lets score changes after game over be told apart.
    /// </summary>
    private bool                        mIsGameOver;
    private Game                        mGame;
    private int                         mScore;
    private NoAchievement               mAchieve1;
    private NoAchievement               mAchieve10;
    private NoAchievement               mAchieve25;
    private NoAchievement               mAchieve50;
    private NoAchievement               mAchieve100;
    
    private void                        Awake                       ()
    {
    }
    private void                        OnAddPoints                 (int inPoints)
    {
    }
    private void                        OnGameOver                  ()
    {
    }
    /// <summary>
    /// Writes into the caller's ref int, answering Game.HandleScoreRequest.
    /// </summary>
    private void                        OnScoreRequest              (ref int inT)
    {
    }
}
