/*
 * Has no behaviour of its own; its Awake does nothing.
 */
using UnityEngine;

public class                            Hud                             : MonoBehaviour
{
    private void                        Awake                       ()
    {
    }
}
