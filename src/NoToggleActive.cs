/*
 * Switches on, switches off or flips the active state, either of this object together with all its
 * descendants or of each direct child alone.
 */
using UnityEngine;

/* This Component toggles the the active state of the GameObject,
 * or the active state of its children
 */ 
[AddComponentMenu("Prisavio/Gui/NoToggleActive")]
public class NoToggleActive : MonoBehaviour{
    public bool mAreChildrenToggled;

    public void SetActiveOn() {
        if(mAreChildrenToggled == true) {
            // Iterating a Transform visits direct children only; grandchildren keep their own
            // flags.
            foreach(Transform trans in transform) {
                trans.gameObject.active = true;
            }
        } else {
            gameObject.SetActiveRecursively(true);
        }
    }

    public void SetActiveOff() {
        if(mAreChildrenToggled == true) {
            foreach(Transform trans in transform) {
                trans.gameObject.active = false;
            }
        } else {
            gameObject.SetActiveRecursively(false);
        }
    }

    public void SetToggleActive() {
        if(mAreChildrenToggled == true) {
            foreach(Transform trans in transform) {
                // Each child flips from its own state, so a mix of on and off children stays
                // mixed.
                trans.gameObject.active = !trans.gameObject.active;
            }
        } else {
            gameObject.SetActiveRecursively(!gameObject.active);
        }
    }
}
