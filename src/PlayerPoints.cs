/*
 * Scores each actor as it leaves this trigger: it asks the actor for its points and adds them to
 * the Game.
 */
using UnityEngine;

public class                            PlayerPoints                    : MonoBehaviour
{
    private Game                        mGame;
    private int                         mScore;

    private void                        Awake                       ()
    {
        mGame = FindObjectOfType<Game>();
    }
    private void                        OnTriggerExit               (Collider inCol)
    {
        Actor actor = inCol.GetComponent<Actor>();
        if (actor != null)
        {
            // The score is reset first, so an actor with no ActorPoints listener adds 0.
            mScore = 0;
            actor.RequestPoints(ref mScore);
            mGame.FireAddPoints(mScore);
        }
    }
}
