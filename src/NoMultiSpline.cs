using UnityEngine;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

[AddComponentMenu("Prisavio/Line/NoMultiSpline")]
[ExecuteInEditMode]
public class NoMultiSpline :MonoBehaviour{
    [System.Serializable]
    private class SplineInfo {
        public int mLineIndex;

        public SplineInfo() {
            
        }
    }

    public float mRadius;
    public int mSteps;
    private GameObject mMajorNodePrefab;
    private GameObject mMinorNodePrefab;
    [SerializeField] private GameObject mEndNode;
    private int mCurrentIndex;
    [SerializeField] private List<NoSpline> mSplines;
    [SerializeField] private List<SplineInfo> mSplineInfos;
    [SerializeField] private NoLine mLine;

    public int index {
        set { mCurrentIndex = value; }
    }

    //---------------------------------------------------------

    private void Awake() {
        mRadius = 0.75f;
        mSteps = 8;
        mCurrentIndex = 0;
        mMajorNodePrefab = Resources.Load("Prefabs/NodeColored") as GameObject;
        mMinorNodePrefab = Resources.Load("Prefabs/NodeBlack") as GameObject;
        if(mSplines == null) mSplines = new List<NoSpline>();
    }

    public void CreateNode() {
        #if UNITY_EDITOR
        SplineInfo splineInfo = new SplineInfo();
        splineInfo.mLineIndex = mLine.transform.GetChildCount() - 1;
        mSplineInfos.Add(splineInfo);
        mCurrentIndex = mSplineInfos.Count - 1;
        GameObject newNodeObj;

        if(mCurrentIndex % 2 == 0) {
            //Create new "real" node
            newNodeObj = PrefabUtility.InstantiatePrefab(mMajorNodePrefab) as GameObject;
        } else {
            //Create new control node here
            newNodeObj = PrefabUtility.InstantiatePrefab(mMinorNodePrefab) as GameObject;
        }

        newNodeObj.transform.parent = mLine.transform;

        if(mCurrentIndex >= 1) {
            Transform lastNodeTransform;
            lastNodeTransform = mLine.transform.GetChild(mLine.transform.GetChildCount() - 2);

            //Position third control node in nice position
            if(mCurrentIndex == 1) {
                //Set camera to last node position, zoom out some, find corresponding point at distance and set there
                SceneView lastView = SceneView.lastActiveSceneView;
                Vector3 lastPos = lastView.camera.transform.position;

                lastView.camera.transform.position = lastNodeTransform.position;
                lastView.size = 30.0f;

                lastView.pivot = lastNodeTransform.position;
                lastView.rotation = Quaternion.FromToRotation(Vector3.forward, lastNodeTransform.position);
                lastView.camera.transform.rotation = lastNodeTransform.rotation;
                lastView.Repaint();
  
                Vector3 lastScreenPos = lastView.camera.WorldToScreenPoint(lastNodeTransform.position);
                Vector3 newPosition = lastView.camera.ScreenToWorldPoint(new Vector3(lastScreenPos.x + lastView.camera.pixelWidth / 8.0f + lastView.camera.pixelWidth / 16.0f,
                                                                           lastScreenPos.y + lastView.camera.pixelWidth / 8.0f,
                                                                           25.0f));

                lastView.camera.transform.position = lastPos;
                lastView.Repaint();
                newNodeObj.transform.position = newPosition;
            } else {
                //Set camera to last node position, zoom out some, find corresponding point at distance and set there
                int secondLastIndex = mLine.transform.GetChildCount() - 2 >= 0 ? mLine.transform.GetChildCount() - 2 : 0;
                Transform secondLastNodeTransform = mLine.transform.GetChild(secondLastIndex);

                SceneView lastView = SceneView.lastActiveSceneView;
                Vector3 lastPos = lastView.camera.transform.position;

                lastView.camera.transform.position = secondLastNodeTransform.position;
                lastView.size = 30.0f;
                lastView.pivot = secondLastNodeTransform.position;
                lastView.rotation = Quaternion.FromToRotation(Vector3.forward, secondLastNodeTransform.position);
                lastView.camera.transform.rotation = secondLastNodeTransform.rotation;
                lastView.Repaint();

                Vector3 lastScreenPos = lastView.camera.WorldToScreenPoint(lastNodeTransform.position);
                Vector3 newPosition = lastView.camera.ScreenToWorldPoint(new Vector3(lastScreenPos.x + lastView.camera.pixelWidth / 8.0f + lastView.camera.pixelWidth / 16.0f,
                                                                           lastScreenPos.y + lastView.camera.pixelWidth / 8.0f,
                                                                           25.0f));

                lastView.camera.transform.position = lastPos;
                lastView.Repaint();
                newNodeObj.transform.position = newPosition;
            }

            Selection.activeObject = newNodeObj;
            Selection.activeGameObject = newNodeObj;
        }

        if(mCurrentIndex % 3 == 0) {
            //Create new spline every time
            NoSpline lnewSpline = new NoSpline();
            mSplines.Add(lnewSpline);
        }
        #endif
    }

    private void OnDrawGizmos() {
        #if UNITY_EDITOR
        if(mLine.transform.GetChildCount() >= 3) {
            Vector3 first = mLine.transform.GetChild(0).position;
            Vector3 second = mLine.transform.GetChild(1).position;
            Vector3 third = mLine.transform.GetChild(2).position;
            Vector3 fourth;

            if(mLine.transform.GetChildCount() == 3) {
                fourth = mLine.transform.GetChild(0).position;
            } else {
                fourth = mLine.transform.GetChild(3).position;
            }

            Gizmos.color = Color.yellow;
            GizmosTransform.DrawLine(mLine.transform.GetChild(0), second, Vector3.zero, Vector3.zero);
            GizmosTransform.DrawLine(mLine.transform.GetChild(1), third, Vector3.zero, Vector3.zero);
            GizmosTransform.DrawLine(mLine.transform.GetChild(2), fourth, Vector3.zero, Vector3.zero);
        }
        #endif
    }

    public void DestroySpline(NoSpline inNoSpline) {
        foreach(NoSpline noSpline in mSplines) {
            if(noSpline == inNoSpline) {
                mSplines.Remove(noSpline);
                DestroyImmediate(noSpline);
                break;
            }
        }
    }

    public void UpdateLine() {
        List<Vector3> positions = new List<Vector3>();
        int i = 0;
        foreach(NoSpline noSpline in mSplines) {
            noSpline.mSteps = mSteps;
            for(int j = 0; j < mSplineInfos[i].mLineIndex; ++j) {
                positions.Add(noSpline.GetSplinePosition(j / (mSplineInfos[i].mLineIndex + 1.0f)));
            }

            ++i;
        }

        mLine.ClearRotationInfos();
        mLine.points = positions.ToArray();
        mLine.ForceWorldUpdate();
    }
}
