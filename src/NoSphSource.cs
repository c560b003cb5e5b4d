/*
 * Declares a nested Material class and an Emitter struct within partial NoSphSource.
 */
using UnityEngine;

public partial class NoSphSource : MonoBehaviour 
{
	public class Material
	{
	}

	struct Emitter
	{
		public Emitter( NoSphSource.Material inMat, Vector2 inPosition, Vector2 inDir, float inSize, float inSpeed, float inDelay)
		{
		}
	}
}
