using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score as it changes, a game-over message built from the last score received, and the
/// best score once HighScore arrives; the Best group stays hidden until then.
/// </summary>
public class                            HudScore                        : MonoBehaviour
{
    private GameObject                  mBestGo;
    private Game                        mGame;
    private int                         mScore;
    private Text                        mScoreText;
    private Text                        mScoreMessageText;
    private Text                        mBestText;
    
    private void                        Awake                       ()
    {
        mScoreText = transform.Find("ScoreText").GetComponent<Text>();
        mScoreMessageText = transform.Find("MessageText").GetComponent<Text>();
        mBestGo = transform.Find("Best").gameObject;
        mBestText = mBestGo.transform.Find("BestText").GetComponent<Text>();
        mBestGo.SetActive(false);
        mGame = FindObjectOfType<Game>();
        mGame.HandleGameOver += OnGameOver;
        mGame.HandleHighScore += OnHighScore;
        mGame.HandleScoreChanged += OnScoreChanged;
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleGameOver -= OnGameOver;
        mGame.HandleHighScore -= OnHighScore;
        mGame.HandleScoreChanged -= OnScoreChanged;
    }
    private void                        OnHighScore                 (int inScore)
    {
        // The best value arrives only at game over, so the Best group appears then.
        mBestGo.SetActive(true);
        mBestText.text = inScore.ToString();
    }
    private void                        OnGameOver                  ()
    {
        // Uses the score cached from the last ScoreChanged and picks the singular only for exactly
        // 1, giving "Game over: 1 point" but "Game over: 0 points".
        mScoreMessageText.text = "Game over: " + mScore + (mScore == 1 ? " point" : " points");
    }
    private void                        OnScoreChanged              (int inScore)
    {
        // The score is cached for the game-over message, since that event carries no score of its
        // own.
        mScore = inScore;
        mScoreText.text = mScore.ToString();
    }
}
