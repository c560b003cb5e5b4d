/*
 * Moves an object in local space and reports each new local position through HandleUpdatePos;
 * Start reports the initial one.
 */
using UnityEngine;

[AddComponentMenu("Prisavio/Gui/NoScreenSpace")]
public class NoScreenSpace : MonoBehaviour{
    public NoScreenSpaceCamera mCamera;
    private Transform mTransform;

    public delegate void OnVector3(Vector3 inVector3);
    public event OnVector3 HandleUpdatePos;

    private void Awake() {
        mTransform = transform;

        if(mCamera == null) {
            // With no camera assigned, the camera is looked up by component during Awake.
            mCamera = NoUtil.GameObjectWithComponent<NoScreenSpaceCamera>().GetComponent<NoScreenSpaceCamera>();
        }
    }

    private void Start() {
        UpdatePos();
    }

    public void SetPos(Vector3 inPos) {
        mTransform.localPosition = inPos;
        UpdatePos();
    }

    public void UpdatePos() {
        // UpdatePosEditor has an empty body, so the editor and the player report the same way.
        if(Application.isEditor == true)
            UpdatePosEditor();

        if(HandleUpdatePos != null) HandleUpdatePos(mTransform.localPosition);
    }

    public void UpdatePosEditor() {
    }
}
