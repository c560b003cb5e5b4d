using UnityEngine;

[AddComponentMenu("Prisavio/Line/NoSpline")]
[ExecuteInEditMode]
public class NoSpline :MonoBehaviour{
    //-------------------------------------------------------
    public bool mIsDebugDrawLine;
    public bool mIsDebugDrawHandles;
    public float mHandleRadius;
    public int mSteps;

    //Don't want to reveal all this crap in editor
    //Private variables that are only used in calculation, but re-allocation all the time is not good :(
    private float f;
    private float fd;
    private float fdd;
    private float fddd;
    private float fdd_per_2;
    private float fddd_per_2;
    private float fddd_per_6;
    private float g;
    private float gd;
    private float gdd;
    private float gddd;
    private float gdd_per_2;
    private float gddd_per_2;
    private float gddd_per_6;
    private float h;
    private float hd;
    private float hdd;
    private float hddd;
    private float hdd_per_2;
    private float hddd_per_2;
    private float hddd_per_6;
    private float t;
    private float temp;
    private Transform mTransform;
    [SerializeField] internal Transform[] mHandles;

    public Transform handle0 {
        set { mHandles[0] = value; }
    }

    public Transform handle1 {
        set { mHandles[1] = value; }
    }

    public Transform handle2 {
        set { mHandles[2] = value; }
    }

    public Transform handle3 {
        set { mHandles[3] = value; }
    }

    private void ClampSteps() {
        if(mSteps > 128) {
            if(Application.isEditor) {
                Debug.LogWarning("Steps cannot be above 128 :(");
            }

            mSteps = 128;
        }
    }

    private void FindHandles() {
        mTransform = gameObject.transform;
        ClampSteps();
    }

    private void OnDrawGizmos() {
        #if UNITY_EDITOR
        if(mIsDebugDrawLine == true) {
            ClampSteps();
            f = 0.0f;
            fd = (1.0f / mSteps) * 3.0f;
            fdd = fd / mSteps;
            fddd = 2 * fdd / mSteps;
            fdd_per_2 = fdd / 2;
            fddd_per_2 = fddd / 2;
            fddd_per_6 = fddd / 6;

            g = mHandles[0].position.x - mHandles[1].position.x;
            gd = mHandles[0].position.x * -3 + mHandles[1].position.x * 3;
            gdd = (mHandles[0].position.x - mHandles[1].position.x) * 6;
            gddd = (mHandles[0].position.x - mHandles[1].position.x) * -6;
            gdd_per_2 = gdd / 2;
            gddd_per_2 = gddd / 2;
            gddd_per_6 = gddd / 6;

            h = mHandles[0].position.y - mHandles[1].position.y;
            hd = mHandles[0].position.y * -3 + mHandles[1].position.y * 3;
            hdd = (mHandles[0].position.y  - mHandles[1].position.y) * 6;
            hddd = (mHandles[0].position.y  - mHandles[1].position.y) * -6;
            hdd_per_2 = hdd / 2;
            hddd_per_2 = hddd / 2;
            hddd_per_6 = hddd / 6;

            Gizmos.color = Color.white;
            Vector3 nodeOne;
            Vector3 nodeTwo;       

            nodeTwo = new Vector3(((gddd_per_6 * f + gdd_per_2) * f + gd) * f + mHandles[0].position.x,
                                  ((hddd_per_6 * f + hdd_per_2) * f + hd) * f + mHandles[0].position.y,
                                  mHandles[0].position.z);
            nodeOne = nodeTwo;
            
            for(int i = 0; i <= mSteps; f += 1.0f / mSteps, nodeTwo = new Vector3(((gddd_per_6 * f + gdd_per_2) * f + gd) * f + mHandles[0].position.x,
                                                                                  ((hddd_per_6 * f + hdd_per_2) * f + hd) * f + mHandles[0].position.y,
                                                                                  mHandles[0].position.z), ++ i) {

                GizmosTransform.DrawLine(mTransform, nodeOne, nodeTwo);
                nodeOne = nodeTwo;
            }

            g = mHandles[2].position.x - mHandles[3].position.x;
            gd = mHandles[2].position.x * -3 + mHandles[3].position.x * 3;
            gdd = (mHandles[2].position.x - mHandles[3].position.x) * 6;
            gddd = (mHandles[2].position.x - mHandles[3].position.x) * -6;
            gdd_per_2 = gdd / 2;
            gddd_per_2 = gddd / 2;
            gddd_per_6 = gddd / 6;

            h = mHandles[2].position.y - mHandles[3].position.y;
            hd = mHandles[2].position.y * -3 + mHandles[3].position.y * 3;
            hdd = (mHandles[2].position.y  - mHandles[3].position.y) * 6;
            hddd = (mHandles[2].position.y  - mHandles[3].position.y) * -6;
            hdd_per_2 = hdd / 2;
            hddd_per_2 = hddd / 2;
            hddd_per_6 = hddd / 6;

            f = 0.0f;

            nodeTwo = new Vector3(((gddd_per_6 * f + gdd_per_2) * f + gd) * f + mHandles[3].position.x,
                                  ((hddd_per_6 * f + hdd_per_2) * f + hd) * f + mHandles[3].position.y,
                                  mHandles[3].position.z);
            nodeOne = nodeTwo;

            for(int i = 0; i <= mSteps; f += 1.0f / mSteps, nodeTwo = new Vector3(((gddd_per_6 * f + gdd_per_2) * f + gd) * f + mHandles[3].position.x,
                                                                                  ((hddd_per_6 * f + hdd_per_2) * f + hd) * f + mHandles[3].position.y,
                                                                                  mHandles[3].position.z),
                                        ++i) {
                GizmosTransform.DrawLine(mTransform, nodeOne, nodeTwo);
                nodeOne = nodeTwo;
            }
        }

        if(mIsDebugDrawHandles == true) {
            Gizmos.color = Color.grey;
            GizmosTransform.DrawCircle(mTransform, mHandles[0].localPosition, mHandleRadius / 100.0f, 180);
            GizmosTransform.DrawCircle(mTransform, mHandles[1].localPosition, mHandleRadius / 100.0f, 180);
            GizmosTransform.DrawCircle(mTransform, mHandles[2].localPosition, mHandleRadius / 100.0f, 180);
            GizmosTransform.DrawCircle(mTransform, mHandles[3].localPosition, mHandleRadius / 100.0f, 180);
        }

        FindHandles();
        #endif
    }

    public void SetHandles(Transform inHandle0, Transform inHandle1, Transform inHandle2, Transform inHandle3) {
        mHandles[0] = inHandle0;
        mHandles[1] = inHandle1;
        mHandles[2] = inHandle2;
        mHandles[3] = inHandle3;
    }

    public void SetHandles(Vector3 inHandle0, Vector3 inHandle1, Vector3 inHandle2, Vector3 inHandle3) {
        mHandles[0].localPosition = inHandle0;
        mHandles[1].localPosition = inHandle1;
        mHandles[2].localPosition = inHandle2;
        mHandles[3].localPosition = inHandle3;
    }

    /// <summary>
    /// The point at inT (0 to 1) on the cubic Bezier curve through the four handles' positions.
    /// </summary>
    public Vector3 GetSplinePosition(float inT) {
        float u = 1.0f - inT;
        return u * u * u * mHandles[0].position + 3.0f * u * u * inT * mHandles[1].position
             + 3.0f * u * inT * inT * mHandles[2].position + inT * inT * inT * mHandles[3].position;
    }
}
