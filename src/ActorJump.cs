/*
 * Makes an actor that enters this trigger jump, and also passes this pad's transform so that jump
 * particles can appear at it.
 */
using UnityEngine;

public class                            ActorJump                       : MonoBehaviour
{
    private void                        OnTriggerEnter              (Collider inCol)
    {
        Actor actor = inCol.GetComponent<Actor>();
        if (actor != null)
        {
            actor.FireJump();
            actor.FireJumpTransform(transform);
        }
    }
}
