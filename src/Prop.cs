/*
 * Has no behaviour of its own; its Awake does nothing.
 */
using UnityEngine;

public class                            Prop                            : MonoBehaviour
{
    private void                        Awake                       ()
    {
    }
}
