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
        // Advances 0.01 * mVel per second. With mVel 2, the point crosses the line in 50 seconds.
        // Passing the end raises the end-of-line events with the overage; then kLoop jumps back
        // to 0 on the next frame, kHold stays at the end and kStop stays there and switches the
        // mover off. Below 0 it jumps to 1.
        if(mLinePoint.mPercent >= 0.0f && mLinePoint.mPercent < 1.0f) {
            float percent = mLinePoint.mPercent + mVel * 0.01f * Time.deltaTime;
            mLinePoint.TranslatePercentOfLine(percent);

            if(percent >= 1.0f) {
                if(HandleEndOfLine != null) HandleEndOfLine();
                if(HandleEndOfLineWithOverage != null) HandleEndOfLineWithOverage(percent - 1.0f);
                if(mRepeat == Repeat.kStop) enabled = false;
            }
        } else if(mLinePoint.mPercent >= 1.0f){
            if(mRepeat == Repeat.kLoop) mLinePoint.TranslatePercentOfLine(0.0f);
        } else {
            mLinePoint.TranslatePercentOfLine(1.0f);
        }
    }
}
