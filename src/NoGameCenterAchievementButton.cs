/*
 * Opens the platform achievements board through NoGameCenter when the attached NoButton triggers.
 */
using UnityEngine;

[RequireComponent ( typeof ( NoButton ) )]
[AddComponentMenu ( "Prisavio/GameCenter/NoGameCenterAchievementButton" )]
public class NoGameCenterAchievementButton : MonoBehaviour 
{
	void Start () 
	{
		transform.GetComponent<NoButton>().HandleButtonTriggered += OnButton;
	}

	void OnButton ()
	{
		// NoGameCenter shows the board only when already signed in.
		NoGameCenter.sInstance.ShowAchievementsBoard();
	}
}
