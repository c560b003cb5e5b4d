/*
 * Holds a min, a max and a separately set value; Get ignores value and draws a new random float
 * between min and max on each call.
 */
using UnityEngine;

[System.Serializable]
public class NoRange {
    [SerializeField] private float mMin;
    [SerializeField] private float mMax;
    [SerializeField] private float mValue;

    public float min {
        set { mMin = value; }
    }

    public float max {
        set { mMax = value; }
    }

    public float value {
        get { return mValue; }
        set { mValue = value; }
    }

    public NoRange() {}

    public NoRange(float inMin, float inMax) {
        mMin = inMin;
        mMax = inMax;
    }

    /// <summary>
    /// A random value from min to max.
    /// </summary>
    public float Get() {
        // The float overload of Random.Range can return min or max itself.
        return Random.Range(mMin, mMax);
    }
}
