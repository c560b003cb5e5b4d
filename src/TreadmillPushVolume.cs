using UnityEngine;

/// <summary>
/// Pushes a speed change to the actors inside the volume through HandleSpeedChanged.
/// </summary>
public class                            TreadmillPushVolume             : MonoBehaviour
{
    public delegate                     void OnAction<T>                (T inT);

    private float                       mSpeed;

    public event OnAction<float>        HandleSpeedChanged              ;

    /// <summary>
    /// Write-only; listeners learn of changes only through the event.
    /// </summary>
    public float                        speed
                                        {
                                            set
                                            {
                                            }
                                        }
}
