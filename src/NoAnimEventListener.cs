/*
 * Relays animation events to C# events. An event in a clip calls one of the OnAnimationEvent
 * methods on this object by name. That method raises the matching event with the event's argument,
 * and does nothing when there are no subscribers. Listeners subscribe to the events in code, and
 * the method names must match the function names set in the clips.
 */
using UnityEngine;

[AddComponentMenu ( "Prisavio/Event/NoAnimEventListener" ) ]
public class NoAnimEventListener : MonoBehaviour 
{
	// /////////////////////////////////////////////////// //
	// Types
	// /////////////////////////////////////////////////// //
	public enum OverrideType
	{
		kNone,
		kInt,
		kFloat,
		kString,
		kObject
	}

	public delegate void OnAnimEvent ();
	public delegate void OnAnimEventInt ( int inInt );
	public delegate void OnAnimEventFloat ( float inFloat );
	public delegate void OnAnimEventString ( string inString );
	public delegate void OnAnimEventObject ( Object inObject );



	// /////////////////////////////////////////////////// //
	// Fields
	// /////////////////////////////////////////////////// //

	public OverrideType mType;
	public int[] mInt;
	public float[] mFloat;
	public string[] mString;
	public Object[] mObject;
	

	public event OnAnimEvent HandleAnimEvent;
	public event OnAnimEventInt HandleAnimEventInt;
	public event OnAnimEventFloat HandleAnimEventFloat;
	public event OnAnimEventString HandleAnimEventString;
	public event OnAnimEventObject HandleAnimEventObject;


	// /////////////////////////////////////////////////// //
	// Event Function
	// /////////////////////////////////////////////////// //
	
	void OnAnimationEvent ()
	{
		if ( HandleAnimEvent != null )
		{
			HandleAnimEvent ();
		}
	}

	void OnAnimationEventInt ( int inInt )
	{
		if ( HandleAnimEventInt != null )
		{
			HandleAnimEventInt ( inInt );
		}
	}

	void OnAnimationEventFloat ( float inFloat )
	{
		if ( HandleAnimEventFloat != null )
		{
			HandleAnimEventFloat ( inFloat );
		}
	}

	void OnAnimationEventString ( string inString )
	{
		if ( HandleAnimEventString != null )
		{
			HandleAnimEventString ( inString );
		}
	}

	/// <summary>
	/// Receives the object reference set on the animation event and passes it on unchanged.
	/// </summary>
	void OnAnimationEventObject ( UnityEngine.Object inObject )
	{
		if ( HandleAnimEventObject != null )
		{
			HandleAnimEventObject ( inObject );
		}
	}
}
