/*
 * Static debug helpers. Log joins its arguments into one console line with an optional type-name
 * prefix. The Draw methods build circles, locators, arrows and ballistic paths out of
 * Debug.DrawLine segments, and GuiBox paints a centered text box. The line helpers show in the
 * Scene view, or in the Game view with gizmos on, and GuiBox must run inside OnGUI.
 */
using UnityEngine;
using System;
using System.Linq;

public class NoDebug
{
	/// <summary>
	/// Reset to zero by NoGameManager.Awake.
	/// </summary>
	public static float							sDebugLineWidths = 0;

	public static void Log ( params object[] inObjects )
	{
		if ( inObjects.Length > 0 )
		{
			// A call with no arguments logs nothing. "ERR" stays as the prefix when the first
			// argument is not a Type, so Log("NoGameCenter", "Authenticate") prints "ERR
			// NoGameCenter Authenticate".
			string text = "ERR";

			if ( inObjects.Length > 0 )
			{
				int start;

				// A Type as the first argument gives its name and a colon, so
				// Log(typeof(NoButton), "x") prints "NoButton: x".
				if ( inObjects[0] is Type )
				{
					text = ((Type)inObjects[0]).Name + ":";
					start = 1;
				}
				else
				{
					start = 0;
				}

				for ( int i = start ; i < inObjects.Length ; ++i )
				{
					text += " " + inObjects[i];
				}

				// Only a first argument equal to "warning" goes to LogWarning, and that word is
				// also written into the text; a Type or any other first value logs normally.
				switch ( inObjects.First() as string )
				{
				case "warning":

					Debug.LogWarning ( text );

					break;
					
				default:

					Debug.Log ( text );

					break;
				}
			}
		}
	}



	public static void DrawCircle ( Vector3 inPos, Vector3 inUp, Vector3 inRight, float inSize, Color inColor, int inCount = 16 )
	{
		
		// inCount 16 gives steps of 22.5 degrees; the first point lies along inUp, inSize away
		// from the center.
		float angleStep = ( Mathf.PI * 2 ) / inCount;
		
		Vector3 from = inPos + ( ( Mathf.Sin ( angleStep * 0 ) * inRight ) + ( Mathf.Cos ( angleStep * 0 ) * inUp ) ) * inSize;
		Vector3 to;

		// Running to inCount + 1 draws inCount + 1 segments, the last lying over the first, so the
		// outline closes.
		for ( int i = 1 ; i <= inCount + 1 ; i += 1 )
		{
			
			// Get Next
			to = inPos + ( ( Mathf.Sin ( angleStep * i ) * inRight ) + ( Mathf.Cos ( angleStep * i ) * inUp ) ) * inSize;
			
			// Draw Connection
			
			Debug.DrawLine ( from, to, inColor );
			
			// Transition
			from = to;
		}
	}

	public static void DrawLocator ( Vector3 inPos, float inSize )
	{
		DrawLocator(inPos, inSize, Color.white);
	}

	public static void DrawLocator ( Vector3 inPos, float inSize, Color inColor )
	{
		// Transform
		Debug.DrawLine(inPos+new Vector3(inSize*0.5f,0,0),
		               inPos+new Vector3(-inSize*0.5f,0,0),
		               inColor);
		Debug.DrawLine(inPos+new Vector3(0,inSize*0.5f,0),
		               inPos+new Vector3(0,-inSize*0.5f,0),
		               inColor);
		Debug.DrawLine(inPos+new Vector3(0,0,inSize*0.5f),
		               inPos+new Vector3(0,0,-inSize*0.5f),
		               inColor);
		
	}

	public static void DrawLocator ( Transform inTransform, float inSize, Color inColor )
	{
		// The axes follow the transform's rotation and reach inSize on each side, twice the reach
		// of the Vector3 overload, where inSize is the full length.
		Vector3 right = inTransform.right*inSize;
		Vector3 up = inTransform.up*inSize;
		Vector3 forward = inTransform.forward*inSize;
		
		Vector3 pos = inTransform.position;
		
		// Transform
		Debug.DrawLine(pos-right,
		               pos+right,
		               inColor);
		Debug.DrawLine(pos-up,
		               pos+up,
		               inColor);
		Debug.DrawLine(pos-forward,
		               pos+forward,
		               inColor);
		
	}

	/// <summary>
	/// Draws only the two given axes, each reaching inSize on both sides of inPos.
	/// </summary>
	public static void DrawLocator ( Vector3 inUp, Vector3 inRight, Vector3 inPos, float inSize, Color inColor )
	{
		Vector3 up = inUp * inSize;
		Vector3 right = inRight * inSize;
		
		// Transform
		Debug.DrawLine(inPos-right,
		               inPos+right,
		               inColor);
		Debug.DrawLine(inPos-up,
		               inPos+up,
		               inColor);
		
	}

	public static void DrawTrajectory ( Vector3 inPos, Vector3 inVel, float inTime, Vector3 inGravity, Color inColor, bool inIsDrawPoint, float inPointTime, Color inPointColor, float inPointSize )
	{
		
		// Line
		
		Vector3 from = inPos, to;
		
		// Six segments per second of inTime: inTime 2 gives 12 segments, and any time under one
		// sixth of a second gives none.
		int count = (int)(inTime * 0.1f * 60);
		
		for ( int i = 0 ; i < count ; ++i )
		{
			// Segment i ends at the point reached after ( i + 1 ) / count of inTime.
			float time = inTime * ( i + 1 ) / count;
			// Ballistic position p0 + v t + g t² / 2; for example, v (0,10,0), g (0,-10,0) and t 1
			// give a rise of 5.
			to = inPos + ( inVel + ( inGravity * time * 0.5f ) ) * time;
			
			Debug.DrawLine ( from, to, inColor );
			
			// Draw Point
			if ( inIsDrawPoint )
			{
				// inPointTime counts segments, not seconds: a value of 4 marks the ends of
				// segments 4, 8 and 12.
				if ( ( ( i + 1 ) % inPointTime ) == 0 )
				{
					DrawLocator ( to, inPointSize, inPointColor );
				}
			}
			
			// Transition
			from = to;
		}
	}

	public static void DrawArrow ( Vector3 inStartPos, Vector3 inEndPos, Vector3 inUp, float inHeadSize, Color inColor, bool isFlatLined = false )
	{

		// Deference Head
		Vector3 diff = inEndPos - inStartPos;
		
		// New Remaining
		Vector3 edgeNorm = ( Vector3.Cross ( diff, inUp )).normalized * inHeadSize;
		// edgeNorm is perpendicular to the shaft and inUp, and edgeDiff to the shaft and edgeNorm,
		// each of length inHeadSize. The two lines run from the start to points beside the end,
		// offset by their sum and their difference and scaled again by half the head size.
		Vector3 edgeDiff = ( Vector3.Cross ( diff, edgeNorm )).normalized * inHeadSize;
		
		if ( isFlatLined )
		{
			// With four steps the circle becomes a diamond around the end point; both axes already
			// have length inHeadSize, so the corners lie inHeadSize squared away.
			DrawCircle ( inEndPos, edgeNorm, edgeDiff, inHeadSize, inColor, 4 );
		}
		else
		{
			Debug.DrawLine ( inStartPos, inEndPos + ( edgeNorm + edgeDiff ) * 0.5f * inHeadSize , inColor );
			Debug.DrawLine ( inStartPos, inEndPos + ( edgeNorm - edgeDiff ) * 0.5f * inHeadSize , inColor );
		}		
	}

	public static void DrawArrow ( Vector3 inPos, Vector3 inDir, Vector3 inUp, float inHeadSize, float inLength, Color inColor, bool isFlatLined = false )
	{
		
		Vector3 edgeNorm = ( Vector3.Cross ( inDir, inUp )).normalized * inHeadSize;
		Vector3 edgeDiff = ( Vector3.Cross ( inDir, edgeNorm )).normalized * inHeadSize;
		
		if ( isFlatLined )
		{
			DrawCircle ( inPos + inDir * inLength, edgeNorm, edgeDiff, inHeadSize, inColor, 4 );
		}
		else
		{
			Debug.DrawLine ( inPos, inPos + inDir * inLength + ( edgeNorm + edgeDiff ) * 0.5f * inHeadSize , inColor );
			Debug.DrawLine ( inPos, inPos + inDir * inLength + ( edgeNorm - edgeDiff ) * 0.5f * inHeadSize , inColor );
		}		
	}

	public static void GuiBox ( int inWidth, int inHeight, string inContent )
	{
		GUIStyle style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;
		style.normal.textColor = Color.white;
		style.fontSize = 70;
		
		// With a 1920 by 1080 screen and a 400 by 200 box, the rect starts at (760, 440), which
		// centers it.
		GUI.Box ( new Rect ( ( Screen.width * 0.5f ) - ( inWidth * 0.5f ),
		                     ( Screen.height * 0.5f )- ( inHeight * 0.5f ),
		                     inWidth,
		                     inHeight ),
		         inContent, style );
	}
}
