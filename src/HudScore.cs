using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the last score so the game-over text can be built from it.
/// </summary>
public class                            HudScore                        : MonoBehaviour
{
    /// <summary>
    /// mBestGo is separate from mBestText, so the whole best-score block can be hidden.
    /// </summary>
    private GameObject                  mBestGo;
    private int                         mScore;
    private Text                        mScoreText;
    private Text                        mScoreMessageText;
    private Text                        mBestText;
    
    private void                        Awake                       ()
    {
    }
    private void                        OnHighScore                 (int inT)
    {
    }
    private void                        OnGameOver                  ()
    {
    }
    private void                        OnScoreChanged              (int inScore)
    {
    }
}
