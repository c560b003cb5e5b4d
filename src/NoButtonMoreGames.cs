using UnityEngine;

/// <summary>
/// Button hook with an empty handler; presses have no effect.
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
	}
}
