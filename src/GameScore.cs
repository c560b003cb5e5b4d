/*
 * Keeps the round's score. AddPoints events raise it and fire ScoreChanged, and each time the
 * score crosses 1, 10, 25, 50 or 100 the matching child NoAchievement is reported. At game over
 * the score is frozen, the best score in PlayerPrefs is replaced if beaten, HighScore is fired
 * with the best, and the score is reported under kLeaderboardId. Score requests are answered with
 * the current total.
 */
using UnityEngine;

public class                            GameScore                       : MonoBehaviour
{
    /// <summary>
    /// The leaderboard the score goes to, and the PlayerPrefs key of the best score.
    /// </summary>
    public const string                 kLeaderboardId                  = "highscore";
    private const string                kBestKey                        = "best";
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
        mGame = GetComponent<Game>();
        mAchieve1 = transform.Find("Achieve1").GetComponent<NoAchievement>();
        mAchieve10 = transform.Find("Achieve10").GetComponent<NoAchievement>();
        mAchieve25 = transform.Find("Achieve25").GetComponent<NoAchievement>();
        mAchieve50 = transform.Find("Achieve50").GetComponent<NoAchievement>();
        mAchieve100 = transform.Find("Achieve100").GetComponent<NoAchievement>();
        mGame.HandleAddPoints += OnAddPoints;
        mGame.HandleGameOver += OnGameOver;
        mGame.HandleScoreRequest += OnScoreRequest;
    }
    /// <summary>
    /// Reports the achievement when the score has just reached its threshold.
    /// </summary>
    private void                        Achieve                     (NoAchievement inAchievement,int inThreshold,int inLastScore)
    {
        // An achievement is reported only on the crossing: going from 8 to 12 reports the 10
        // achievement, while a later move from 12 to 15 does not, and one large gain can report
        // several at once.
        if (inLastScore < inThreshold && mScore >= inThreshold)
        {
            inAchievement.Report();
        }
    }
    private void                        OnAddPoints                 (int inPoints)
    {
        // Points that arrive after game over are ignored, so the score stays at its final value.
        if (mIsGameOver)
        {
            return;
        }
        int lastScore = mScore;
        mScore += inPoints;
        mGame.FireScoreChanged(mScore);
        Achieve(mAchieve1, 1, lastScore);
        Achieve(mAchieve10, 10, lastScore);
        Achieve(mAchieve25, 25, lastScore);
        Achieve(mAchieve50, 50, lastScore);
        Achieve(mAchieve100, 100, lastScore);
    }
    private void                        OnGameOver                  ()
    {
        mIsGameOver = true;
        // Reads 0 when no best score has been stored yet.
        int best = PlayerPrefs.GetInt(kBestKey, 0);
        if (mScore > best)
        {
            best = mScore;
            PlayerPrefs.SetInt(kBestKey, best);
            PlayerPrefs.Save();
        }
        // HighScore carries the best score, which equals this round's score when it was just
        // beaten.
        mGame.FireHighScore(best);
        NoGameCenter.sInstance.ReportScore(mScore, kLeaderboardId);
    }
    private void                        OnScoreRequest              (ref int inScore)
    {
        inScore = mScore;
    }
}
