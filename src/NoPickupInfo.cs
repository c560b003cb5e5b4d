/*
 * Holds a pickup's radius, set once by the constructor.
 */
using UnityEngine;

public class NoPickupInfo 
{
	private float mRadius;

	public NoPickupInfo ( Color inColor, float inRadius )
	{
		mRadius = inRadius;
	}
}
