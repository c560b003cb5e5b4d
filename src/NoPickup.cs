/*
 * A pickup that the game activates with info and places through pos. When a collider on the
 * Default layer enters its trigger, the static HandlePickup event reports the pickup and the
 * object that entered.
 */
using UnityEngine;

[AddComponentMenu ( "Prisavio/Gameplay/NoPickup" ) ]
public class NoPickup : MonoBehaviour 
{
	// /////////////////////////////////////////////////////////////////////// //
	// Types
	// /////////////////////////////////////////////////////////////////////// //
	public delegate void OnPickup ( NoPickup inPickup, GameObject inGameObject );

	// /////////////////////////////////////////////////////////////////////// //
	// Internal
	// /////////////////////////////////////////////////////////////////////// //

	private NoPickupInfo mInfo;

	private SphereCollider mSphereCol;
	private Transform mTransform;

	/// <summary>
	/// Static, so one subscription hears every pickup, and subscribers stay attached across scenes
	/// until they remove themselves.
	/// </summary>
	public static event OnPickup HandlePickup;

	public NoPickupInfo info {
		set {
			mInfo = value;
		}
	}
	
	public Vector3 pos {
		set {
			// Needs Awake to have run, since it writes through the transform cached there.
			mTransform.position = value;
		}
	}

	// /////////////////////////////////////////////////////////////////////// //
	// Unity Method
	// /////////////////////////////////////////////////////////////////////// //
	
	void Awake ()
	{
		mSphereCol = GetComponent <SphereCollider>();
		mTransform = transform;
	}

	// /////////////////////////////////////////////////////////////////////// //
	// Internal Method
	// /////////////////////////////////////////////////////////////////////// //

	public void Activate ( NoPickupInfo inInfo )
	{
		gameObject.SetActive ( true );

		mInfo = inInfo;
	}
	
	public void Deactivate ()
	{
		gameObject.SetActive ( false );
	}

	void OnTriggerEnter ( Collider inCol )
	{
		// Objects on any other layer pass through unreported; the pickup stays active, so any
		// deactivation has to happen outside this method.
		if ( inCol.gameObject.layer == LayerMask.NameToLayer ( "Default" ) )
		{
			// Call Startup
			if ( HandlePickup != null )
			{
				HandlePickup ( this, inCol.gameObject );
			}
		}
	}
}
