using UnityEngine;

/// <summary>
/// Holds separate particle systems for a death on the floor and for the general death effect.
/// </summary>
public class                            ActorDeathParticle              : MonoBehaviour
{
    /// <summary>
    /// A death is on the floor when a ray from this high above the actor's feet finds ground within
    /// twice the height.
    /// </summary>
    private const float                 kFloorRayOffset                 = 0.1f;
    private ParticleSystem              mFloorDeathParticles;
    private ParticleSystem              mDeathParticles;

    private void                        Awake                       ()
    {
        mFloorDeathParticles = transform.Find("FloorDeathParticles").GetComponent<ParticleSystem>();
        mDeathParticles = transform.Find("DeathParticles").GetComponent<ParticleSystem>();
        GetComponent<Actor>().HandleDeath += OnDeath;
    }
    private void                        OnDeath                     ()
    {
        if (Physics.Raycast(transform.position + Vector3.up * kFloorRayOffset, Vector3.down, kFloorRayOffset * 2.0f))
        {
            mFloorDeathParticles.Play();
        }
        else
        {
            mDeathParticles.Play();
        }
    }
}
