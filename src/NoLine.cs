using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Prisavio/Line/NoLine")]
[ExecuteInEditMode]
public class NoLine :MonoBehaviour {
    [System.Serializable]
    private class RotationInfo {
        public int mIndex;

        public RotationInfo(int inIndex, Quaternion inOrientation) {
            mIndex = inIndex;
        }
    }

    public delegate void OnLineMoved();

    public bool mIsDrawNormals;
    public float mNormalSize;
    [HideInInspector]
    [SerializeField] internal float mDistance;
    [HideInInspector]
    [SerializeField] internal float[] mDistances;
    private List<RotationInfo> mRotationInfos;
    [HideInInspector]
    [SerializeField] private Transform mTransform;
    public event OnLineMoved HandleLineMoved;

    public Quaternion[] rotations {
        set {
            int i = 0;
            foreach(RotationInfo rotationInfo in mRotationInfos) {
                rotationInfo.mIndex = i;
                ++i;
            }
        } 
    }


    public Vector3[] points {
        set {
            UpdateDistances();
        }
    }

    /// <summary>
    /// Setting true measures the line again from its points.
    /// </summary>
    public bool solveDistance {
        set { if(value == true) UpdateDistances(); }
    }

    //--------------------------------------------------

    private void Awake() {
        mRotationInfos = new List<RotationInfo>();
        mTransform =  gameObject.GetComponent<Transform>();
    }

    public void ClearRotationInfos() {
        mRotationInfos.Clear();
    }

    /// <summary>
    /// The line's points are its children. Each position is added as a new last point.
    /// </summary>
    public void SetWayPoints(Vector3[] inPoints) {
        foreach(Vector3 point in inPoints) {
            AddPoint(point);
        }
    }

    public void AddPoint(Vector3 inPoint) {
        GameObject point = new GameObject();
        point.transform.parent = transform;
        point.transform.position = inPoint;
    }

    public void ClearPoints() {
        transform.Clear();
    }

    /// <summary>
    /// Reverses the order of the points.
    /// </summary>
    public void Flip() {
        for(int i = 0; i < transform.childCount; ++i) {
            transform.GetChild(transform.childCount - 1).SetSiblingIndex(i);
        }
    }

    public void ForceWorldUpdate() {
        UpdateWorldPositions();
    }

    private void OnDrawGizmos() {
        #if UNITY_EDITOR
        Gizmos.color = Color.white;

        if(transform.GetChildCount() > 0) {
            int i = 0;
            foreach(Transform child in transform) {
                GizmosTransform.DrawSphere(child, Vector3.zero, 0.1f);
                ++i;
            }

            Gizmos.color = Color.yellow;
            i = 0;
            foreach(Transform child in transform) {
                GizmosTransform.DrawPoint(child);
                ++i;
            }
        }

        if(mIsDrawNormals == true) {
            Gizmos.color = Color.green;
            foreach(Transform child in transform) {
                GizmosTransform.DrawLocalAxes(child, mNormalSize, 0.05f);
            }
        }
        #endif
    }

    public void SetRotationInfo(Quaternion inRotation, int inIndex) {
        mRotationInfos.Add(new RotationInfo(inIndex, inRotation));
    }

    private void Update() {
        UpdateWorldPositions();
    }

    private void UpdateDistances() {
        int childCount = transform.GetChildCount();
        mDistances = new float[childCount];
        mDistance = 0.0f;

        for(int i = 0; i < childCount; ++i) {
            int next = (i + 1) < childCount ? i + 1 : 0;
            mDistance += (mDistances[i] = (transform.GetChild(i).position - transform.GetChild(next).position).magnitude);
        }
    }

    public void UpdateRotations() {
        IEnumerator enumerator = transform.GetEnumerator();
        foreach(RotationInfo rotationInfo in mRotationInfos) {
            for(int i = 0; i < rotationInfo.mIndex; ++i) {
                enumerator.MoveNext();
            }
            enumerator.Reset();
        }
    }

    private void UpdateWorldPositions() {
        mTransform.position = transform.position;
        mTransform.eulerAngles = transform.eulerAngles;
        UpdateWorldRotations();
        
        if(HandleLineMoved != null) HandleLineMoved();
    }

    private void UpdateWorldRotations() {
        mTransform.rotation = transform.rotation;

        if(mRotationInfos.Count > 0) {
            UpdateRotations();
        }
    }
}
