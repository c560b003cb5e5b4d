/*
 * Gives the scene one reachable dispatcher. Other objects call the Fire methods, and every
 * subscriber to the matching event receives the arguments; each Fire does nothing when there are
 * no subscribers. NoButton, for example, listens to HandleGameMessage for the Escape key-up
 * message. sInstance is set in Awake, so objects that subscribe in OnEnable need this component to
 * have awoken first.
 */
using UnityEngine;

/// <summary>
/// Scene hub for game messages and collision, trigger and gizmo events; on destroy it raises
/// HandleFini and clears sInstance.
/// </summary>
public class NoGameManager : MonoBehaviour
{
	// Types
	public delegate void OnMessage ( params object[] inArgs );
	public delegate void OnCollision ( GameObject inGO, Collision inCol );
	public delegate void OnTrigger ( GameObject inGO, Collider inCol );
	public delegate void OnGeneric ();
	/// <summary>
	/// Game messages are untyped arrays, so listeners check length and types themselves, as
	/// NoButton.OnKey does.
	/// </summary>
	public delegate void OnGameMessage ( object[] inArgs );
	
	// Static
	public static NoGameManager	sInstance;
	
	// Inspector
	public Camera				mGuiCamera;
	
	// Events
	public event OnGameMessage	HandleGameMessage;
	public event OnCollision	HandleCollisionEnter;
	public event OnCollision	HandleCollisionExit;
	public event OnCollision	HandleCollisionStay;
	public event OnGeneric		HandleDrawGizmos;
	public event OnGeneric		HandleFini;
	public event OnTrigger		HandleTriggerEnter;
	public event OnTrigger		HandleTriggerExit;
	public event OnTrigger		HandleTriggerStay;

	void Awake ()
	{
		sInstance = this;
		// Also resets the shared NoDebug.sDebugLineWidths each time a manager awakes.
		NoDebug.sDebugLineWidths = 0;
	}

	public void FireGameMessage ( params object[] inArgs )
	{
		if ( HandleGameMessage != null )
		{
			HandleGameMessage ( inArgs );
		}
	}

	public void FireCollisionEnter ( GameObject inGo, Collision inCol )
	{
		if ( HandleCollisionEnter != null )
		{
			HandleCollisionEnter ( inGo, inCol );
		}
	}

	public void FireCollisionExit ( GameObject inGo, Collision inCol )
	{
		if ( HandleCollisionExit != null )
		{
			HandleCollisionExit ( inGo, inCol );
		}
	}

	public void FireCollisionStay ( GameObject inGo, Collision inCol )
	{
		if ( HandleCollisionStay != null )
		{
			HandleCollisionStay ( inGo, inCol );
		}
	}
	
	public void FireTriggerEnter ( GameObject inGo, Collider inCol )
	{
		if ( HandleTriggerEnter != null )
		{
			HandleTriggerEnter ( inGo, inCol );
		}
	}

	public void FireTriggerExit ( GameObject inGo, Collider inCol )
	{
		if ( HandleTriggerExit != null )
		{
			HandleTriggerExit ( inGo, inCol );
		}
	}

	public void FireTriggerStay ( GameObject inGo, Collider inCol )
	{
		if ( HandleTriggerStay != null )
		{
			HandleTriggerStay ( inGo, inCol );
		}
	}

	void OnDestroy ()
	{
		if ( HandleFini != null )
		{
			// HandleFini runs before sInstance is cleared, so its listeners can still reach the
			// manager.
			HandleFini ();
		}

		// Clearing lets other objects tell that the manager is gone, as NoButton checks in
		// OnDisable.
		sInstance = null;
	}
	
	/// <summary>
	/// An editor callback, forwarded so other objects can draw gizmos through the manager.
	/// </summary>
	void OnDrawGizmos ()
	{
		if ( HandleDrawGizmos != null )
		{
			HandleDrawGizmos ();
		}
	}
}
