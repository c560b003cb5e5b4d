/*
 * Logs every frame, for each accelerometer axis, which side of zero the reading is on.
 */
using UnityEngine;

[AddComponentMenu("Prisavio/Input/NoTilt")]
public class NoTilt :MonoBehaviour{
    private void Update() {
        float tiltX = Input.acceleration.x;
        float tiltY = Input.acceleration.y;
        float tiltZ = Input.acceleration.z;

        // Zero counts as the negative side, so an x of 0 logs Left.
        string deviceX = tiltX > 0.0f ? "Right" : "Left";
        string deviceY = tiltY > 0.0f ? "Forward" : "Back";
        string deviceZ = tiltZ > 0.0f ? "Down" : "Up";

        Debug.Log(deviceX + ", " + deviceY + ", " + deviceZ);
    }
}
