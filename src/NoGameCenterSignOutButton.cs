/*
 * Signs the player out through NoGameCenter when the attached NoButton triggers.
 */
using UnityEngine;

[RequireComponent ( typeof ( NoButton ) ) ]
public class NoGameCenterSignOutButton : MonoBehaviour 
{
	void Awake ()
	{
		GetComponent<NoButton>().HandleButtonTriggered += OnButtonTriggered;
	}

	void OnButtonTriggered ()
	{
		NoGameCenter.sInstance.SignOut();
	}
}
