/*
 * Kills any actor that enters this trigger by firing its death event; colliders without an Actor
 * are ignored.
 */
using UnityEngine;

public class                            ActorDamage                     : MonoBehaviour
{
    private void                        OnTriggerEnter              (Collider inCol)
    {
        Actor actor = inCol.GetComponent<Actor>();
        if (actor != null)
        {
            actor.FireDeath();
        }
    }
}
