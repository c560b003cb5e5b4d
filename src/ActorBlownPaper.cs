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
        mBlownPaperLeft = transform.Find("BlownPaperLeft").GetComponent<ParticleSystem>();
        mBlownPaperRight = transform.Find("BlownPaperRight").GetComponent<ParticleSystem>();
        GetComponent<Actor>().HandlePush += OnPush;
    }
    /// <summary>
    /// The single float gives the push speed; neither direction nor side is passed separately, so
    /// its sign picks the side: the right paper for a forward push, the left for a reverse one.
    /// </summary>
    private void                        OnPush                      (float inSpeed)
    {
        if (inSpeed > 0.0f)
        {
            mBlownPaperRight.Play();
        }
        else if (inSpeed < 0.0f)
        {
            mBlownPaperLeft.Play();
        }
    }
}
