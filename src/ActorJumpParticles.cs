/*
 * Plays the actor's child JumpParticles system at whichever jump pad it touched, driven by
 * Actor.HandleJumpTransform.
 */
using UnityEngine;

public class                            ActorJumpParticles              : MonoBehaviour
{
    private ParticleSystem              mJumpParticles;

    private void                        Awake                       ()
    {
        mJumpParticles = transform.Find("JumpParticles").GetComponent<ParticleSystem>();
        GetComponent<Actor>().HandleJumpTransform += OnJumpTransform;
    }
    private void                        OnJumpTransform             (Transform inTransform)
    {
        // The system is moved before Play, so the burst starts at the pad rather than where the
        // system last was.
        mJumpParticles.transform.position = inTransform.position;
        mJumpParticles.Play();
    }
}
