/*
 * A trigger volume that holds one lane's push speed. TreadmillPatternRunner sets the speed for
 * each pattern, and ActorPush reads it when an actor enters and listens for changes while the
 * actor is inside.
 */
using UnityEngine;

public class                            TreadmillPushVolume             : MonoBehaviour
{
    public delegate                     void OnAction<T>                (T inT);

    private float                       mSpeed;

    public event OnAction<float>        HandleSpeedChanged              ;

    /// <summary>
    /// Setting it keeps the speed and tells listeners through HandleSpeedChanged.
    /// </summary>
    public float                        speed
                                        {
                                            get
                                            {
                                                return mSpeed;
                                            }
                                            set
                                            {
                                                // The event fires on every set, even when the value
                                                // has not changed.
                                                mSpeed = value;
                                                if (HandleSpeedChanged != null)
                                                {
                                                    HandleSpeedChanged(mSpeed);
                                                }
                                            }
                                        }
}
