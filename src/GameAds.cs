/*
 * On game over, shows an interstitial through NoChartboost.sInstance; it subscribes to the Game on
 * the same object and unsubscribes on destroy.
 */
using UnityEngine;

public class                            GameAds                     : MonoBehaviour 
{
    private Game                        mGame;

    private void                        Awake                       ()
    {
        mGame = GetComponent<Game>();
        mGame.HandleGameOver += OnGameOver;
    }
    private void                        OnDestroy                   ()
    {
        mGame.HandleGameOver -= OnGameOver;
    }
    private void                        OnGameOver                  ()
    {
        NoChartboost.sInstance.ShowInterstitial();
    }
}
