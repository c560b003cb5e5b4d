/*
 * Turns overlap with a TreadmillPushVolume into Actor push events. Entering fires the volume's
 * current speed, speed changes are relayed while the actor is inside, and leaving unsubscribes and
 * fires 0 to end the push.
 */
using UnityEngine;

public class                            ActorPush                       : MonoBehaviour
{
    private Actor                       mActor;
    
    private void                        Awake                       ()
    {
        mActor = GetComponent<Actor>();
    }
    private void                        OnTriggerEnter              (Collider inCol)
    {
        TreadmillPushVolume volume = inCol.GetComponent<TreadmillPushVolume>();
        if (volume != null)
        {
            // Subscribing on entry keeps the push current when the pattern runner changes the
            // volume's speed during the overlap.
            volume.HandleSpeedChanged += OnSpeedChanged;
            mActor.FirePush(volume.speed);
        }
    }
    private void                        OnSpeedChanged              (float inSpeed)
    {
        mActor.FirePush(inSpeed);
    }
    private void                        OnTriggerExit               (Collider inCol)
    {
        TreadmillPushVolume volume = inCol.GetComponent<TreadmillPushVolume>();
        if (volume != null)
        {
            volume.HandleSpeedChanged -= OnSpeedChanged;
            mActor.FirePush(0.0f);
        }
    }
}
