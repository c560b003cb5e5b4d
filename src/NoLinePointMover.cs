using UnityEngine;

[AddComponentMenu("Prisavio/Line/NoLinePointMover")]
[RequireComponent(typeof(NoLinePoint))]
public class NoLinePointMover :MonoBehaviour{
    public enum Repeat { kLoop, kHold, kStop }

    public delegate void OnMoverAction();
    public delegate void OnMoverFloat(float inFloat);

    public float mVel;
    public NoLinePoint mLinePoint;
    public Repeat mRepeat; 
    public event OnMoverAction HandleEndOfLine;
    public event OnMoverFloat HandleEndOfLineWithOverage;

    private void Awake() {
        mLinePoint = gameObject.GetComponent<NoLinePoint>();
    }

    private void Update() {  
        // Advances 0.01 * mVel per frame, so speed depends on frame rate. With mVel 2, the point
        // crosses the line in 50 frames. At 1 or more it jumps back to 0, and below 0 it jumps to
        // 1.
        if(mLinePoint.mPercent >= 0.0f && mLinePoint.mPercent < 1.0f) {
            mLinePoint.TranslatePercentOfLine(mLinePoint.mPercent + mVel * 0.01f);
        } else if(mLinePoint.mPercent >= 1.0f){
            mLinePoint.TranslatePercentOfLine(0.0f);
        } else {
            mLinePoint.TranslatePercentOfLine(1.0f);
        }
    }
}
