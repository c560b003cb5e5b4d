using UnityEngine;

[AddComponentMenu("Prisavio/Line/NoLinePoint")]
public class NoLinePoint : MonoBehaviour {
    public delegate void OnAction();
    public bool mIsDebugDraw;
    public bool mIsTransformTranslated;
    public bool mIsOrientToLine;
    public bool mIsOrientSmoothed;
    public float mPercent;
    public float mRadius;
    public NoLine mLine;
    private float mDistance;
    private float mLastPercent;
    private int mIndex;
    private Transform mTransform;
    public event OnAction HandleMove;

    public float radius {
        set { mRadius = value; TranslatePercentOfLine(mPercent); }
    }

    public NoLine line {
        set { mLine = value; }
    }

    private void Awake() {
        mLastPercent = -1.0f;
        mTransform = gameObject.GetComponent<Transform>();
		mLine.HandleLineMoved += OnLineMoved;
    }

    private void Start() {
        TranslatePercentOfLine(mPercent);
    }

    private void OnDestroy() {
        mLine.HandleLineMoved -= OnLineMoved;
    }

    private void OnDrawGizmos() {
        #if UNITY_EDITOR
        Gizmos.color = Color.white;
        if(mIsDebugDraw == true) {
            GizmosTransform.DrawCircle(transform, Vector3.zero, mRadius, 64);
            GizmosTransform.DrawLocalAxes(transform, 0.5f);
        }
        #endif
    }

    private void OnLineMoved() {
        TranslatePercentOfLine(mPercent);
    }

    public void Reset() {
        mLastPercent = -1.0f;
        mPercent = 0.0f;
        mDistance = 0.0f;
        mIndex = 0;
        TranslatePercentOfLine(mPercent);
    }

	public void TranslatePercentOfLine(float inPercent) {
        TranslateAlongLine(inPercent * mLine.mDistance);
    }

    public void TranslateAlongLine(float inAmount) {
        mPercent = Mathf.Clamp01(inAmount / mLine.mDistance);
        mLastPercent = mPercent;
        mIndex = 0;
        float lDistance1 = 0.0f;
        float lDistance2 = mLine.mDistances[mIndex];

        while(mIndex < mLine.mDistances.Length - 1 && inAmount > lDistance2) {
            ++mIndex;
            lDistance1 = lDistance2;
            lDistance2 += mLine.mDistances[mIndex];
        }

        mIndex = Mathf.Min(mIndex, mLine.transform.GetChildCount() - 1);
        mDistance = (inAmount - lDistance1) / (lDistance2 - lDistance1);

        Transform waypoint = mLine.transform.GetChild(mIndex);

        // Segment mIndex runs from its waypoint to the next one, the last back to the first.
        Vector3 nextPosition = mLine.transform.GetChild((mIndex + 1) % mLine.transform.GetChildCount()).position;
        Vector3 waypointPosition = waypoint.position;
        Vector3 normalPosition = Vector3.Lerp(waypointPosition, nextPosition, mDistance);

        if(mIsTransformTranslated == true) {
            mTransform.position = normalPosition;
        } else {
            mTransform.localPosition = normalPosition;
        }

        if(mIsOrientToLine == true) {
            if(mIndex + 1 < mLine.transform.GetChildCount()) {
                Transform next = mLine.transform.GetChild(mIndex + 1);

                if(next != null) {
                    waypoint.GetChild(0).position = nextPosition;
                    waypoint.GetChild(1).position = next.position;
                    if(mIsTransformTranslated == true) {
                        mTransform.position = waypoint.GetChild(0).position = Vector3.Lerp(waypointPosition, nextPosition, mDistance);
                    } else {
                        mTransform.localPosition = waypoint.GetChild(0).position = Vector3.Lerp(waypointPosition, nextPosition, mDistance);
                    }

                    if(mIsTransformTranslated == true) {
                        if(mIsOrientSmoothed == true) {
                            mTransform.forward = Vector3.Slerp(waypoint.forward, waypoint.GetChild(1).position - normalPosition, 0.5f);
                        } else {
                            mTransform.forward = waypoint.GetChild(1).position - normalPosition;
                        }
                    } else {
                        if(mIsOrientSmoothed == true) {
                            mTransform.localRotation = Quaternion.Slerp(waypoint.localRotation, Quaternion.FromToRotation(normalPosition, waypoint.GetChild(0).localPosition), 0.5f);
                        } else {
                            mTransform.localRotation = Quaternion.FromToRotation(normalPosition, waypoint.GetChild(0).localPosition);
                        }
                    }
                }
            } else {
                if(mIndex > 0) {
                    Transform last = mLine.transform.GetChild(mIndex - 1);
                    if(last != null) {
                        waypoint.GetChild(1).position = last.position;

                        if(mIsTransformTranslated == true) {
                            if(mIsOrientSmoothed == true) {
                                mTransform.forward = Vector3.Slerp(waypoint.forward, normalPosition - waypoint.GetChild(1).position, 0.5f);
                            } else {
                                mTransform.forward = normalPosition - waypoint.GetChild(1).position;
                            }                        
                        } else {
                            if(mIsOrientSmoothed == true) {
                                mTransform.localRotation = Quaternion.Slerp(waypoint.localRotation, Quaternion.FromToRotation(normalPosition, waypoint.GetChild(1).localPosition), 0.5f);
                            } else {
                                mTransform.localRotation = Quaternion.FromToRotation(normalPosition, waypoint.GetChild(1).localPosition);
                            }
                        }
                    }
                }
            }
        }

        if(HandleMove != null) HandleMove();
    }

    private void Update() {
    }
}
