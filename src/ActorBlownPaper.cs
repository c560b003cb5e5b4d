using UnityEngine;

/// <summary>
/// Holds two particle systems, one for each side, that go with pushes.
/// </summary>
public class                            ActorBlownPaper                 : MonoBehaviour
{
    private ParticleSystem              mBlownPaperLeft;
    private ParticleSystem              mBlownPaperRight;
    
    private void                        Awake                       ()
    {
    }
    /// <summary>
    /// The single float gives the push speed; neither direction nor side is passed separately.
    /// </summary>
    private void                        OnPush                      (float inSpeed)
    {
    }
}
