/*
 * Each gizmo pass clears mLine's points, samples every spline at nine parameters, adds the samples
 * as points and re-measures the line.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Prisavio/Line/NoSplineToLine")]
public class NoSplineToLine :MonoBehaviour{
    public NoSpline[] mSplines;
    public NoLine mLine;

    private void OnDrawGizmos() {
        mLine.transform.Clear();
        List<Vector3> positions = new List<Vector3>();
        foreach(NoSpline noSpline in mSplines) {
            for(int i = 0; i < 9; ++i) {
                // i / 9 runs from 0 to 8/9, so t = 1 is not sampled.
                positions.Add(noSpline.GetSplinePosition(i / 9.0f));
            }
        }

        mLine.SetWayPoints(positions.ToArray());
        mLine.solveDistance = true;
    }
}
