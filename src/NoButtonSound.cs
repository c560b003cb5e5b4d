/*
 * Plays the sound named mAudioSourceName when the attached NoButton triggers. It uses NoSoundPool
 * at full volume when present, otherwise NoAudioContainer, and does nothing if neither exists.
 */
using UnityEngine;

[RequireComponent ( typeof ( NoButton ) ) ]
public class NoButtonSound : MonoBehaviour 
{
	// ////////////////////////////////////////////////////// //
	// Fields
	// ////////////////////////////////////////////////////// //

	public string mAudioSourceName;

	void Awake () 
	{
		if ( GetComponent <NoButton>() )
		{
			GetComponent <NoButton>().HandleButtonTriggered += OnButton;
		}
	}

	void OnButton ()
	{
		if ( NoSoundPool.sInstance != null )
		{
			NoSoundPool.sInstance.Play ( mAudioSourceName, 1.0f );
		}
		else
		{
			if ( NoAudioContainer.sInstance != null )
			{
				NoAudioContainer.sInstance.PlaySound ( mAudioSourceName );
			}
		}
	}
}
