using UnityEngine;

/// <summary>
/// The effect is placed from a Transform that comes with the jump event, not from this object's own
/// position.
/// </summary>
public class                            ActorJumpParticles              : MonoBehaviour
{
    private ParticleSystem              mJumpParticles;

    private void                        Awake                       ()
    {
    }
    private void                        OnJumpTransform             (Transform inTransform)
    {
    }
}
