using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the end-of-round buttons. On game over it fetches the score through Game.RequestScore
/// and shows the Buttons group. Its Play, Share, GC and More children reload the scene, open
/// kShareUrl with a message carrying the score, open the kLeaderboardId leaderboard, and call
/// NoChartboost.sInstance.ShowMore.
/// </summary>
public class                            HudButtons                      : MonoBehaviour
{
    /// <summary>
    /// The address Share opens, with the text that carries the score after it.
    /// </summary>
    private const string                kShareUrl                       = "https://twitter.com/intent/tweet?text=";
    private Game                        mGame;
    private GameObject                  mButtonsGo;
    private int                         mScore;
    
    private void                        Awake                       ()
    {
        mGame = FindObjectOfType<Game>();
        mButtonsGo = transform.Find("Buttons").gameObject;
        mButtonsGo.transform.Find("Play").GetComponent<Button>().onClick.AddListener(OnPlayClick);
        mButtonsGo.transform.Find("Share").GetComponent<Button>().onClick.AddListener(OnShareClick);
        mButtonsGo.transform.Find("GC").GetComponent<Button>().onClick.AddListener(OnGCClick);
        mButtonsGo.transform.Find("More").GetComponent<Button>().onClick.AddListener(OnMoreClick);
        // The group is hidden from the start, so the buttons appear only after game over.
        mButtonsGo.SetActive(false);
        mGame.HandleGameOver += OnGameOver;
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleGameOver -= OnGameOver;
    }
    private void                        OnGameOver                  ()
    {
        // The score is stored here because the share text is built later, when Share is clicked.
        mGame.RequestScore(ref mScore);
        mButtonsGo.SetActive(true);
    }
    private void                        OnPlayClick                 ()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }
    private void                        OnShareClick                ()
    {
        Application.OpenURL(kShareUrl + System.Uri.EscapeDataString("I scored " + mScore + " on the treadmill!"));
    }
    private void                        OnGCClick                   ()
    {
        NoGameCenter.sInstance.OpenLeaderboard(GameScore.kLeaderboardId, LeaderboardTimeScope.AllTime);
    }
    private void                        OnMoreClick                 ()
    {
        NoChartboost.sInstance.ShowMore();
    }
}
