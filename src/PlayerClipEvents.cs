/*
 * Turns calls to its private On methods into the public HandleFlipEnd, HandleJumpLeftEnd and
 * HandleJumpRightEnd events, each raised only when it has listeners. PlayerAnimator subscribes to
 * all three to return the model to running.
 */
using UnityEngine;

public class                            PlayerClipEvents                : MonoBehaviour
{
    public delegate                     void OnAction                   ();

    public event OnAction               HandleFlipEnd                   ;
    public event OnAction               HandleJumpLeftEnd               ;
    public event OnAction               HandleJumpRightEnd              ;

    private void                        OnFlipEnd                   ()
    {
        if (HandleFlipEnd != null)
        {
            HandleFlipEnd();
        }
    }
    private void                        OnJumpLeftEnd               ()
    {
        if (HandleJumpLeftEnd != null)
        {
            HandleJumpLeftEnd();
        }
    }
    private void                        OnJumpRightEnd              ()
    {
        if (HandleJumpRightEnd != null)
        {
            HandleJumpRightEnd();
        }
    }
    /// <summary>
    /// OnHop raises nothing.
    /// </summary>
    private void                        OnHop                       ()
    {
    }
}
