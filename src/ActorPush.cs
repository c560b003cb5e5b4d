using UnityEngine;

/// <summary>
/// Enters and exits of triggers bracket the time the actor spends inside a push volume.
/// </summary>
public class                            ActorPush                       : MonoBehaviour
{
    private Actor                       mActor;
    
    private void                        Awake                       ()
    {
    }
    private void                        OnTriggerEnter              (Collider inCol)
    {
    }
    /// <summary>
    /// Matches TreadmillPushVolume.HandleSpeedChanged, so the speed can change while the actor is
    /// inside.
    /// </summary>
    private void                        OnSpeedChanged              (float inSpeed)
    {
    }
    /// <summary>
    /// Exit handling must undo what was set on entry, or a push would carry on after the actor
    /// leaves.
    /// </summary>
    private void                        OnTriggerExit               (Collider inCol)
    {
    }
}
