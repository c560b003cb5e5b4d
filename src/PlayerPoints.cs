using UnityEngine;

/// <summary>
/// Points are given on trigger exit, meaning once an obstacle has passed the player.
/// </summary>
public class                            PlayerPoints                    : MonoBehaviour
{
    private Game                        mGame;
    private int                         mScore;

    private void                        Awake                       ()
    {
    }
    private void                        OnTriggerExit               (Collider inCol)
    {
    }
}
