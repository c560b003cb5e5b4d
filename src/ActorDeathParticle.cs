using UnityEngine;

/// <summary>
/// Holds separate particle systems for a death on the floor and for the general death effect.
/// </summary>
public class                            ActorDeathParticle              : MonoBehaviour
{
    private ParticleSystem              mFloorDeathParticles;
    private ParticleSystem              mDeathParticles;

    private void                        Awake                       ()
    {
    }
    private void                        OnDeath                     ()
    {
    }
}
