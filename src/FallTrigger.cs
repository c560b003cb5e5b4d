/*
 * Any collider entering this trigger ends the round, then posts game over.
 */
using UnityEngine;

public class FallTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider inCol)
	{
		gameObject.PostEvent( EventID.RoundDone );
		gameObject.PostEvent( new GameOverEventArg(-99999,false,false,0,true), EventID.GameOver );
	}
}
