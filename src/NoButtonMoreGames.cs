using UnityEngine;

/// <summary>
/// Shows more apps when the button fires.
/// </summary>
[RequireComponent ( typeof ( NoButton ) ) ]
public class NoButtonMoreGames : MonoBehaviour 
{
	// ////////////////////////////////////////////////////// //
	// unity call
	// ////////////////////////////////////////////////////// //
	void Start () 
	{
		GetComponent<NoButton>().HandleButtonTriggered += OnButton;
	}

	void OnButton ()
	{
		NoUrl.ShowMoreApps();
	}
}
