using UnityEngine;

/// <summary>
/// Driven by trigger contact, like ActorDamage, so it also needs a trigger collider.
/// </summary>
public class                            ActorJump                       : MonoBehaviour
{
    private void                        OnTriggerEnter              (Collider inCol)
    {
    }
}
