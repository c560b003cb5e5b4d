using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Prisavio/Gui/NoScreenSpaceCamera")]
public class NoScreenSpaceCamera : MonoBehaviour{
    public static NoScreenSpaceCamera sInstance;
    public enum DebugResolution {
        k480x320 = 0, k960x640 = 1, k1136x640 = 2, k1334x750 = 3, k1920x1080 = 4, k1024x768 = 5, k2048x1536 = 6,
        k320x480 = 7, k640x960 = 8, k640x1136 = 9, k750x1334 = 10, k1080x1920 = 11, k768x1024 = 12, k1536x2048 = 13,
    }

    public enum InputMode {
        kTouch, kMouse,
    };


    //---------------------------------------------------------------------------

    public DebugResolution mDebugResolution;
    private Camera mCamera;
    private float mAspectRatio;
    private float mWidth;
    private float mHeight;

    private List<int> mFingerIds;
    private List<int> mLastTouchIds;
    private InputMode mInputMode;
    private Transform mTransform;

    public delegate void OnVector3Int(Vector3 inV, int inInt);
    public event OnVector3Int HandleInputPosition;
    public event OnVector3Int HandleInputDown;
    public event OnVector3Int HandleInputUp;

    private void Awake() {
        sInstance = this;
        mTransform = transform;
        mFingerIds = new List<int>();
        mLastTouchIds = new List<int>();
        mInputMode = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ? InputMode.kTouch : InputMode.kMouse;
        SetBounds();
    }

    private void OnDrawGizmos() {
        #if UNITY_EDITOR
        // Outside play mode Awake has not run, so the transform and bounds are taken here.
        mTransform = transform;
        SetBounds();
        Gizmos.color = Color.white;
        GizmosTransform.DrawCube(mTransform, new Vector3(0.0f, 0.0f, mCamera.nearClipPlane), new Vector3(mWidth, mHeight, 0.0f));
        #endif
    }

    private void SetBounds() {
        mCamera = gameObject.GetComponent<Camera>();
        mCamera.orthographic = true;
        SetDebugAspectRatio();
        SetDimensions();
    }

    private void SetDimensions() {
        mHeight = mCamera.orthographicSize * 2.0f;
        mWidth = mHeight * mAspectRatio;
    }

    public void SetDebugAspectRatio() {
        switch(mDebugResolution) {
            case DebugResolution.k480x320: mAspectRatio = 480.0f / 320.0f; break; case DebugResolution.k960x640: mAspectRatio = 960.0f / 640.0f; break;
            case DebugResolution.k1136x640: mAspectRatio = 1136.0f / 640.0f; break; case DebugResolution.k1334x750: mAspectRatio = 1334.0f / 750.0f; break;
            case DebugResolution.k1920x1080: mAspectRatio = 1920.0f / 1080.0f; break; case DebugResolution.k1024x768: mAspectRatio = 1024.0f / 768.0f; break;
            case DebugResolution.k2048x1536: mAspectRatio = 2048.0f / 1536.0f; break; case DebugResolution.k320x480: mAspectRatio = 320.0f / 480.0f; break;
            case DebugResolution.k640x960: mAspectRatio = 640.0f / 960.0f; break; case DebugResolution.k640x1136: mAspectRatio = 640.0f / 1136.0f; break; 
            case DebugResolution.k750x1334: mAspectRatio = 750.0f / 1334.0f; break; case DebugResolution.k1080x1920: mAspectRatio = 1080.0f / 1920.0f; break; 
            case DebugResolution.k768x1024: mAspectRatio = 768.0f / 1024.0f; break; case DebugResolution.k1536x2048: mAspectRatio = 1536.0f / 2048.0f; break; 
        }
    }

    /// <summary>
    /// Raises down, position while held, and up for the mouse button or each finger, with the
    /// pointer as a world point on the camera's view plane.
    /// </summary>
    private void Update() {
        if(mInputMode == InputMode.kMouse) {
            Vector3 pos = ToViewPlane(Input.mousePosition);
            if(Input.GetMouseButtonDown(0) && HandleInputDown != null) HandleInputDown(pos, 0);
            if(Input.GetMouseButton(0) && HandleInputPosition != null) HandleInputPosition(pos, 0);
            if(Input.GetMouseButtonUp(0) && HandleInputUp != null) HandleInputUp(pos, 0);
            return;
        }

        mLastTouchIds.Clear();
        mLastTouchIds.AddRange(mFingerIds);
        mFingerIds.Clear();

        foreach(Touch touch in Input.touches) {
            Vector3 pos = ToViewPlane(touch.position);
            if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                if(HandleInputUp != null) HandleInputUp(pos, touch.fingerId);
            } else {
                mFingerIds.Add(touch.fingerId);
                if(!mLastTouchIds.Contains(touch.fingerId) && HandleInputDown != null) HandleInputDown(pos, touch.fingerId);
                if(HandleInputPosition != null) HandleInputPosition(pos, touch.fingerId);
            }
        }
    }

    private Vector3 ToViewPlane(Vector3 inScreenPos) {
        Vector3 viewport = mCamera.ScreenToViewportPoint(inScreenPos);
        return mTransform.position + mTransform.right * ((viewport.x - 0.5f) * mWidth) + mTransform.up * ((viewport.y - 0.5f) * mHeight);
    }
}
