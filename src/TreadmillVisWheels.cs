/*
 * Turns each child transform every frame: ones parented to Arm1 or Arm2 rotate slowly in opposite
 * directions, and the rest spin fast about their x axis, signed by the left belt direction the
 * treadmill reports through an event.
 */
using UnityEngine;

public class TreadmillVisWheels : MonoBehaviour 
{   

    private TreadmillPattern.Dir mDir = TreadmillPattern.Dir.kForward;
    private Transform[] mWheelTransforms;
    private Treadmill mTreadmill;

	// Use this for initialization
	void Awake () 
    {
        mWheelTransforms = gameObject.GetComponentsInChildren<Transform>();
        // The wheels follow the left side's belt direction.
        mTreadmill = FindObjectOfType<Treadmill>();
        // Removed again in OnDestroy, so the treadmill keeps no handler for this destroyed object.
        mTreadmill.HandleLeftDir += OnDir;
	}

    void OnDestroy()
    {
        mTreadmill.HandleLeftDir -= OnDir;
    }
	
    void OnStart()
    {

    }

	// Update is called once per frame
	void Update () 
    {
	    foreach( Transform aTrans in mWheelTransforms )
        {
            if (aTrans.parent.name == "Arm1")
            {
                aTrans.Rotate(Vector3.up * 20 * Time.deltaTime);
            }
            else if (aTrans.parent.name == "Arm2")
            {
                aTrans.Rotate(Vector3.down * 20 * Time.deltaTime);
            }
            else
            {
                // At 60 frames per second, 6000 times 1/60 turns about 100 degrees per frame.
                aTrans.Rotate(Vector3.right * (mDir == TreadmillPattern.Dir.kForward ? 6000 : -6000) * Time.deltaTime);
            }
        }
	}

    private void OnDir(TreadmillPattern.Dir inDir)
    {
        mDir = inDir;
    }
}
