using UnityEngine;
using System.Collections.Generic;

/* This component toggles the Renderer Components found on the
 * GameObject, and optionally on the children of the GameObject, if
 * they are enabled.
 */ 
[AddComponentMenu("Prisavio/Gui/NoToggleRenderer")]
public class NoToggleRenderer : MonoBehaviour{
    public bool mIsOn;
    public bool mAreChildrenToggled;
    private List<Renderer> mRenderers;

    private void Awake() {
        mRenderers = new List<Renderer>();

        GetRenderers(transform);
    }

    /// <summary>
    /// Objects that are inactive at Awake are skipped, and their renderers are never toggled later.
    /// The search still recurses into their children.
    /// </summary>
    private void GetRenderers(Transform inTransform) {
        //Check the object for a Renderer
        if(inTransform.gameObject.active == true && inTransform.gameObject.GetComponent<Renderer>() != null) {
            mRenderers.Add(inTransform.gameObject.GetComponent<Renderer>());
        }

        //If this transform should look for Renderers on children, and the current child has children
        if(mAreChildrenToggled == true && inTransform.childCount > 0) {
            foreach(Transform child in inTransform) {
                GetRenderers(child);
            }
        }
    }

    /// <summary>
    /// Applies the inspector's mIsOn once, after every renderer has been collected in Awake.
    /// </summary>
    private void Start() {
        if(mIsOn == true) SetRenderersOn();
        else SetRenderersOff();
    }

    public void SetRenderersOn() {
        mIsOn = true;
        foreach(Renderer r in mRenderers) {
            r.enabled = true;
        }
    }

    public void SetRenderersOff() {
        mIsOn = false;
        foreach(Renderer r in mRenderers) {
            r.enabled = false;
        }
    }

    public void SetToggle(bool inIsOn) {
        if(inIsOn == true) SetRenderersOn();
        else SetRenderersOff();
    }

    public void SetRed() {
        foreach(Renderer r in mRenderers) {
            r.material.color = Color.red;
        }
    }

    /// <summary>
    /// Each renderer flips its own state, so one changed elsewhere stays out of step with mIsOn.
    /// </summary>
    public void SetToggleRenderers() {
        mIsOn = !mIsOn;
        foreach(Renderer r in mRenderers) {
            r.enabled = !r.enabled;
        }
    }
}
