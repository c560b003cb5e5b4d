/*
 * Turns screen-space pointer events into a clickable quad. Position and release points from
 * NoScreenSpaceCamera are mapped into the button's local unit square; hovering shows the over
 * display, and a release inside after a hover fires the trigger events when mIsClickOnDown is set.
 * Escape key-up messages from NoGameManager reach back buttons through Trigger, which mDelay can
 * postpone. Five NoToggleRenderer displays are layered by render queue and switched by
 * UpdateDisplay from the mode and toggle state. Subscriptions are made in OnEnable, so
 * NoGameManager must exist before a button is enabled.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Collections;

[AddComponentMenu ( "Prisavio/Gui/NoButton" ) ]
public partial class NoButton : MonoBehaviour 
{
	// //////////////////////////////////////////////////////////////////////////////// //
	// PROPERTIES
	// //////////////////////////////////////////////////////////////////////////////// //
	public bool								isToggleOn {set {mIsToggleOn = value; UpdateDisplay();} }

	// //////////////////////////////////////////////////////////////////////////////// //
	// FIELDS
	// //////////////////////////////////////////////////////////////////////////////// //
	public delegate void					OnButton		( NoButton inButton );
	public delegate void					OnButtonUp		();
	public delegate void					OnButtonModeChanged	( DisplayMode inMode );
	public delegate void					OnVector		( Vector3 inVector3 );

	/// <summary>
	/// Only kOn takes screen presses and reacts to hover; kOff and kDisabled ignore them.
	/// </summary>
	public enum DisplayMode
	{
		kDisabled,
		kOn,
		kOff
	}

	/// <summary>
	/// When set, entering hover tints the over display red if NoMetrics.sInstance.mIsGenuine is
	/// false.
	/// </summary>
	public bool								mIsGenuineCheck;
	public bool								mIsToggle;
	public bool								mIsToggleOnStart;
	/// <summary>
	/// Only when set does a release inside the button fire its events; otherwise pointer input only
	/// changes the hover and down visuals, and Trigger is reached through the back key or
	/// TriggerManually.
	/// </summary>
	public bool								mIsClickOnDown;
	/// <summary>
	/// Makes an Escape key-up game message trigger this button.
	/// </summary>
	public bool								mIsBackButton;
	public DisplayMode						mMode = DisplayMode.kOn;
	/// <summary>
	/// Seconds between Trigger and the events; zero fires them within the same call.
	/// </summary>
	public float							mDelay;

	public bool								mIsSizeScreenPercent;
	
	public NoToggleRenderer					mOnDisplay;
	public NoToggleRenderer					mOffDisplay;
	public NoToggleRenderer					mOverDisplay;
	public NoToggleRenderer					mDownDisplay;
	public NoToggleRenderer					mDisabledDisplay;

	public GameObject						mDisabled;
	public string							mMetricLog;
	
	private bool							mIsToggleOn;
	private bool							mIsInputOver;
	/// <summary>
	/// Hover state from the previous input event. Entry edges are found by comparing it with
	/// mIsInputOver, and a release only counts as a click while it is true.
	/// </summary>
	private bool							mLastIsInputOver;
	private bool							mIsButtonTriggered;
	
	/// <summary>
	/// Half of the x and z scale, refreshed only while gizmos draw.
	/// </summary>
	private float							mHalfX;
	private float							mHalfY;

	private GameObject						mGameObject;
	/// <summary>
	/// Cached in Start; SetToggleRenderers is called on both of these each time a toggle triggers.
	/// </summary>
	private NoToggleRenderer				mOnToggleDisplay;
	private NoToggleRenderer				mOffToggleDisplay;
	private Transform						mTransform;
	
	/// <summary>
	/// Trigger and OnDelayTrigger raise the events in the order triggered, reference, position,
	/// while a pointer click raises them as triggered, position, reference.
	/// </summary>
	public event OnButtonUp					HandleButtonTriggered;
	public event OnButton					HandleButtonTriggeredRef;
	public event OnVector					HandleButtonTriggeredPos;
	public event OnButtonModeChanged		HandleModeChanged;
	
	
	// //////////////////////////////////////////////////////////////////////////////// //
	// AWAKE ALL THINGS
	// //////////////////////////////////////////////////////////////////////////////// //
	void Awake ()
	{
		mGameObject = gameObject;
		// Moves the object onto NoMetrics.sButtonLayer before any input arrives.
		mGameObject.layer = NoMetrics.sButtonLayer;

		mTransform = transform;
		
		// Set Render Queue for first
		if ( mOnDisplay != null )
		{
			// Queues run from on (3001) down to disabled (2997). A higher queue draws later, so
			// the on display is drawn after the off, over, down and disabled ones.
			mOnDisplay.GetComponent<Renderer>().material.renderQueue = 3001;
		}
		
		if ( mOffDisplay != null )
		{
			mOffDisplay.GetComponent<Renderer>().material.renderQueue = 3000;
		}
		
		if ( mOverDisplay != null )
		{
			mOverDisplay.GetComponent<Renderer>().material.renderQueue = 2999;
		}
		
		if ( mDownDisplay != null )
		{
			mDownDisplay.GetComponent<Renderer>().material.renderQueue = 2998;
		}

		if ( mDisabledDisplay != null )
		{
			mDisabledDisplay.GetComponent<Renderer>().material.renderQueue = 2997;
		}
	}
	
	void Start ()
	{
		// Buttons that are not toggles skip this setup when they start in kOff.
		if ( ! ( mMode == DisplayMode.kOff ) || mIsToggle )
		{
			// Find Components
			mOnToggleDisplay = mOnDisplay.GetComponent<NoToggleRenderer>();
			// Requires both displays to be assigned whenever the mode is not kOff or it is a toggle.
			mOffToggleDisplay = mOffDisplay.GetComponent<NoToggleRenderer>();
			
			// Override
			if ( mIsToggle )
			{
				// The toggle state starts from mIsToggleOnStart, and each display is told directly
				// whether it shows.
				mIsToggleOn = mIsToggleOnStart;
				mOnToggleDisplay.SetToggle ( mIsToggleOnStart );
				mOffToggleDisplay.SetToggle ( ! mIsToggleOnStart );
			}
			else
			{
				// When it is never toggle, you should hide toggle display
				mOnDisplay.SetRenderersOff();
			}
			
			// Rendering
			UpdateDisplay();

			// Fram delay to avoid first screenspaceinput up/down
			StartCoroutine ( OnResetNonFrame () );
		}
	}

	IEnumerator OnResetNonFrame ()
	{
		yield return null;

		Reset ();
	}

	void OnEnable ()
	{

		// Register
		NoGameManager.sInstance.HandleGameMessage += OnKey;

		// The camera is optional; without it the button reacts only to key messages.
		if ( NoScreenSpaceCamera.sInstance != null )
		{
			// Hover comes from position events and clicks come from up events.
			NoScreenSpaceCamera.sInstance.HandleInputPosition += OnNoScreenSpaceInputPosition;
			NoScreenSpaceCamera.sInstance.HandleInputUp += OnNoScreenSpaceInputUpDown;
		}
	}
	
	void OnDisable ()
	{
		// Unregister
		if ( NoGameManager.sInstance != null )
		{
			// NoGameManager may already be gone when the scene unloads, because its OnDestroy
			// clears sInstance.
			NoGameManager.sInstance.HandleGameMessage -= OnKey;
		}

		if ( NoScreenSpaceCamera.sInstance != null )
		{
			NoScreenSpaceCamera.sInstance.HandleInputPosition -= OnNoScreenSpaceInputPosition;
			NoScreenSpaceCamera.sInstance.HandleInputUp -= OnNoScreenSpaceInputUpDown;
		}
		// on android editor, keyup sometimes ignored with Reset when unload level
		Reset ();
	}

	/// <summary>
	/// Repeats the unsubscription done in OnDisable; removing a handler that is not subscribed has
	/// no effect.
	/// </summary>
	void OnDestroy ()
	{
		// Unregister
		if ( NoGameManager.sInstance != null )
		{
			NoGameManager.sInstance.HandleGameMessage -= OnKey;
		}

		if ( NoScreenSpaceCamera.sInstance != null )
		{
			NoScreenSpaceCamera.sInstance.HandleInputPosition -= OnNoScreenSpaceInputPosition;
			NoScreenSpaceCamera.sInstance.HandleInputUp -= OnNoScreenSpaceInputUpDown;
		}
	}

	void OnDrawGizmos ()
	{
		mTransform = transform;
		// A scale of 2 by 1 on x and z gives halves of 1 and 0.5.
		mHalfX = mTransform.localScale.x * 0.5f;
		mHalfY = mTransform.localScale.z * 0.5f;
	}
	
	// //////////////////////////////////////////////////////////////////////////////// //
	// K E Y   E V E N T
	// //////////////////////////////////////////////////////////////////////////////// //

	private void OnKey ( object[] inArgs )
	{
		if ( inArgs.Length > 0 )
		{
			if ( inArgs[0] is KeyCode )
			{
				// Only the message (KeyCode.Escape, "up") sent through FireGameMessage reaches
				// Trigger, and only on back buttons; down messages and other keys are ignored.
				if ( inArgs.Length > 1 && inArgs[1] is string && inArgs[1] as string == "up" )
				{
					if ( mIsBackButton && (KeyCode)inArgs[0] == KeyCode.Escape )
					{
						Trigger();
					}
				}
			}
		}
	}

	
	// //////////////////////////////////////////////////////////////////////////////// //
	// SCREEN SPACE INPUT
	// //////////////////////////////////////////////////////////////////////////////// //

	private void OnNoScreenSpaceInputUpDown ( Vector3 inVector3, int inId )
	{
		// The world point on the view plane, taken into the button's own unit square on x and z.
		inVector3 = mTransform.InverseTransformPoint ( inVector3 ) + new Vector3 ( 0.5f, 0.0f, 0.5f );

		// Buttons in kOff or kDisabled ignore the event entirely and leave their hover state as it
		// was.
		if ( mMode == DisplayMode.kOn )
		{
			// Local x of -0.5 maps to 0 and counts as inside, while local 0.5 maps to 1 and falls
			// outside, so the square is half-open on each axis.
			if ( inVector3.x < 1 && inVector3.x >= 0 )
			{
				if ( inVector3.z < 1 && inVector3.z >= 0 )
				{
					// Without an earlier hover, a release only shows the down display; a click
					// needs a prior position event inside to have set mLastIsInputOver.
					if ( !mLastIsInputOver )
					{
						mDownDisplay.SetRenderersOn();
					}
					else
					{
						mDownDisplay.SetRenderersOff();
						
						if ( mIsClickOnDown )
						{
							// Handle Genuine Event
							if ( HandleButtonTriggered != null )
							{
								HandleButtonTriggered();
							}
							
							if ( HandleButtonTriggeredPos != null )
							{
								// Here the position handlers receive the mapped point in the 0 to
								// 1 square, not a world position as they do from Trigger.
								HandleButtonTriggeredPos ( inVector3 );
							}
							
							if ( HandleButtonTriggeredRef != null )
							{
								HandleButtonTriggeredRef ( this );
							}
							
							// Toggle
							if ( mIsToggle )
							{
								// Unlike SetToggle, this path refreshes the two toggle renderers
								// instead of calling UpdateDisplay.
								mIsToggleOn = ! mIsToggleOn;
								mOnToggleDisplay.SetToggleRenderers();
								mOffToggleDisplay.SetToggleRenderers();
							}
						}
					}
					
					mIsInputOver = true;
					
					// True only on the release that enters the square, so the over display is
					// switched on once per entry.
					if ( mIsInputOver && mIsInputOver != mLastIsInputOver )
					{
						mOverDisplay.SetRenderersOn();
					}
					
					mLastIsInputOver = mIsInputOver;
				}
				else
				{
					// Leaving hides the down display only if the pointer was over; the over
					// display stays on here and is hidden by the position handler.
					if (mLastIsInputOver)
					{
						mDownDisplay.SetRenderersOff();
					}
					
					mLastIsInputOver = false;
				}
			}
			else
			{
				if (mLastIsInputOver)
				{
					mDownDisplay.SetRenderersOff();
				}
				
				mLastIsInputOver = false;
			}
		}
	}
	
	/// <summary>
	/// Tracks hover from pointer movement; this is what sets mLastIsInputOver so that a later
	/// release can count as a click.
	/// </summary>
	void OnNoScreenSpaceInputPosition ( Vector3 inVector3, int inId )
	{
		inVector3 = mTransform.InverseTransformPoint ( inVector3 ) + new Vector3 ( 0.5f, 0.0f, 0.5f );

		// UpdateDisplay and stuffs
		if ( mMode == DisplayMode.kOn )
		{	
			if ( inVector3.x < 1 && inVector3.x >= 0 )
			{
				if ( inVector3.z < 1 && inVector3.z >= 0 )
				{
					if ( !mLastIsInputOver )
					{
						mOverDisplay.SetRenderersOn();
						
						// The NoMetrics part is evaluated first, so NoMetrics.sInstance must exist
						// for every button's hover entry, not only for those with mIsGenuineCheck.
						if ( !NoMetrics.sInstance.mIsGenuine && mIsGenuineCheck )
						{
							mOverDisplay.GetComponent<NoToggleRenderer>().SetRed();
						}
					}
					else
					{
						// Each further position event while the pointer is already over logs this
						// message with the object's name.
						Debug.LogError ( GetType() + ": " + "LOADING:: " + mGameObject.name + " is Over" );
					}
					
					mIsInputOver = true;
					
					if ( mIsInputOver && mIsInputOver != mLastIsInputOver )
					{
						mOverDisplay.SetRenderersOn();
					}
					
					mLastIsInputOver = mIsInputOver;	
				}
				else
				{
					// Leaving hides both the over and the down displays, but only on the exit
					// edge.
					if ( mLastIsInputOver )
					{
						mOverDisplay.SetRenderersOff ();
						mDownDisplay.SetRenderersOff();
					}
					
					mLastIsInputOver = false;
				}				
			}
			else
			{
				if (mLastIsInputOver)
				{
					mOverDisplay.SetRenderersOff();
					mDownDisplay.SetRenderersOff();
				}
				
				mLastIsInputOver = false;
			}
		}
	}

	/// <summary>
	/// Applies the new display before raising HandleModeChanged, so listeners see the renderers
	/// already switched.
	/// </summary>
	public void SetMode ( DisplayMode inMode )
	{
		mMode = inMode;
		UpdateDisplay();

		if ( HandleModeChanged != null )
		{
			HandleModeChanged ( inMode );
		}
	}

	/// <summary>
	/// Sets the state without raising any trigger event; the displays follow through UpdateDisplay,
	/// which reflects toggle state only in kOn.
	/// </summary>
	public void SetToggle ( bool inIsOn )
	{
		NoDebug.Log ( GetType(), "SetToggle: " + inIsOn );

		mIsToggleOn = inIsOn;
		UpdateDisplay();
	}

	void Reset ()
	{
		// mLastIsInputOver is not cleared here, so a release after a reset can still count as a
		// click.
		mIsInputOver = false;
		mIsButtonTriggered = false;
	}

	/// <summary>
	/// Fires the three trigger events and then flips a toggle, either at once or after mDelay
	/// seconds through OnDelayTrigger; position handlers get the button's world position.
	/// </summary>
	void Trigger ()
	{
		if ( mDelay == 0 )
		{
			// Handle Genuine Event
			if ( HandleButtonTriggered != null )
			{
				HandleButtonTriggered ();
			}
			
			// Handle Genuine Event with Reference
			if ( HandleButtonTriggeredRef != null )
			{
				HandleButtonTriggeredRef ( this );
			}

            // Handle Genuine Event with ScreenPosition
            if (HandleButtonTriggeredPos != null)
            {
                HandleButtonTriggeredPos(mTransform.position);
            }
			
			// Toggle
			if ( mIsToggle )
			{
				mIsToggleOn = ! mIsToggleOn;
				mOnToggleDisplay.SetToggleRenderers();
				mOffToggleDisplay.SetToggleRenderers();
			}
		}
		else
		{
			StartCoroutine ( OnDelayTrigger () );
		}
	}

	/// <summary>
	/// Runs the same path as a back-key press, including the mDelay wait.
	/// </summary>
	public void TriggerManually ()
	{
		Trigger ();
	}
	
	void UpdateDisplay ()
	{
		switch ( mMode )
		{
		case DisplayMode.kDisabled:

			// mDisabledDisplay is used in every mode without a null check, so it must be assigned
			// on any button that reaches UpdateDisplay.
			mDisabledDisplay.SetRenderersOn();

			if ( mOnDisplay )
			{
				mOnDisplay.SetRenderersOff();
			}

			if ( mOffDisplay )
			{
				mOffDisplay.SetRenderersOff();
			}
			
			break;

		case DisplayMode.kOn:

			mDisabledDisplay.SetRenderersOff();

			// A toggle button shows its on or its off display by its state.
			if ( mOnDisplay )
			{
				mOnDisplay.SetToggle ( ! mIsToggle || mIsToggleOn );
			}
			
			if ( mOffDisplay )
			{
				// For example, a toggle that is off passes false to the on display and true to the
				// off display, while a plain button shows only its on display.
				mOffDisplay.SetToggle ( mIsToggle && ! mIsToggleOn );
			}
			
			break;

		case DisplayMode.kOff:

			// kOff shows the off display whatever the toggle state is.
			mDisabledDisplay.SetRenderersOff();

			if ( mOnDisplay )
			{
				mOnDisplay.SetRenderersOff();
			}
			
			if ( mOffDisplay )
			{
				mOffDisplay.SetRenderersOn();
			}
			
			break;
		}
	}


	// //////////////////////////////////////////////////////////////////////////////// //
	// CO-ROUTINE
	// //////////////////////////////////////////////////////////////////////////////// //

	IEnumerator OnDelayTrigger ()
	{
		// WaitForSeconds counts scaled time, so a lowered Time.timeScale lengthens the delay and a
		// scale of zero holds it.
		yield return new WaitForSeconds ( mDelay );
		
		// Handle Genuine Event
		if ( HandleButtonTriggered != null )
		{
			HandleButtonTriggered ();
		}
		
		if ( HandleButtonTriggeredRef != null )
		{
			HandleButtonTriggeredRef ( this );
		}
		
		if ( HandleButtonTriggeredPos != null )
		{
			HandleButtonTriggeredPos ( mTransform.position );
		}
		
		if ( mIsToggle )
		{
			mIsToggleOn = ! mIsToggleOn;
			mOnToggleDisplay.SetToggleRenderers();
			mOffToggleDisplay.SetToggleRenderers();
		}
	}
}
