/*
 * Builds a wobbly outline into a NoLine from two cubic splines. CreateWarble counts mCurrentX down
 * by frame time. Once the count falls below 1, it resets the count and places both splines'
 * handles around mBaseHeight with random offsets from mHeightRange. It then copies the splines'
 * child positions into the line and re-measures it. The right spline shares its end handles with
 * the left one.
 */
using UnityEngine;

[System.Serializable]
public class NoWarble {
    private float mCurrentX;
    private float mBaseHeight;
    private NoLine mLine;
    private NoRange mWidthRange;
    private NoRange mHeightRange;
    private NoSpline mLeftSpline;
    private NoSpline mRightSpline;

    public float baseHeight {
        set { mBaseHeight = value; }
    }

    public NoRange widthRange {
        set { mWidthRange = value; }
    }

    public NoRange heightRange {
        set { mHeightRange = value; }
    }

    //-------------------------------------

    public NoWarble(NoRange inWidth, NoRange inHeight, float inBaseHeight) {
        mWidthRange = inWidth;
        mHeightRange = inHeight;
        mBaseHeight = inBaseHeight;
        // The first countdown starts from the range's stored value; Reset starts later ones from a
        // random draw.
        mCurrentX = mWidthRange.value;
    }

    private void CreateWarble() {
        // With a width value of 3 and one call per frame, the rebuild comes every two seconds, as
        // the countdown drops from 3 to below 1.
        if(mCurrentX < 1.0f) {
            mLine.ClearPoints();
            mCurrentX = mWidthRange.value;
            mLeftSpline.SetHandles(new Vector3(0.0f, mBaseHeight),
                                   new Vector3(-mHeightRange.value, mHeightRange.value),
                                   new Vector3(0.0f, -mBaseHeight), 
                                   new Vector3(-mHeightRange.value, -mHeightRange.value));

            mRightSpline.mHandles.At(0).localPosition = new Vector3(0.0f, mBaseHeight);
            mRightSpline.mHandles.At(3).localPosition = new Vector3(0.0f, -mBaseHeight);
            mRightSpline.mHandles.At(2).localPosition = mLeftSpline.mHandles.At(2).localPosition;

            // handle3 is a copy, so the += and -= below change only it: with a height value of 1,
            // the left handle 3 is (-1, -1) and the right handle 1 becomes (-2, -2).
            Vector3 handle3 = mLeftSpline.mHandles.At(3).localPosition;
            if(handle3.x <= 0.0f) {
                mRightSpline.mHandles.At(1).localPosition = new Vector3(handle3.x -= mHeightRange.value,
                                                                        handle3.y -= mHeightRange.value);
            } else {
                mRightSpline.mHandles.At(1).localPosition = new Vector3(handle3.x += mHeightRange.value,
                                                                        handle3.y += mHeightRange.value);
            }

            // Every Get is a separate draw, so the four offsets differ.
            Vector3 right1 = new Vector3(mRightSpline.mHandles.At(1).localPosition.x + mHeightRange.Get(), mRightSpline.mHandles.At(1).localPosition.y + mHeightRange.Get());
            Vector3 right2 = new Vector3(mRightSpline.mHandles.At(2).localPosition.x + mHeightRange.Get(), mRightSpline.mHandles.At(2).localPosition.y + mHeightRange.Get());
            mLeftSpline.mHandles.At(2).localPosition = new Vector3(mLeftSpline.mHandles.At(2).localPosition.x + mHeightRange.Get(), mRightSpline.mHandles.At(2).localPosition.y + mHeightRange.Get());

            mRightSpline.mHandles.At(1).localPosition = new Vector3(right1.x, right1.y);
            mRightSpline.mHandles.At(2).localPosition = new Vector3(right2.x, right2.y);

            foreach(Vector3 point in mLeftSpline.transform.Select(childTransform => childTransform.position)) {
                mLine.AddPoint(point);
            }

            int i = 0;
            foreach(Vector3 point in mRightSpline.transform.Select(childTransform => childTransform.position)) {
                mLine.AddPoint(point);
                ++i;

                // After every second right-spline point the whole line is reversed, so later
                // points are appended to the flipped order.
                if(i % 2 == 0) {
                    mLine.Flip();
                }
            }

            mLine.solveDistance = true;
        }

        mCurrentX -= Time.deltaTime;
    }

    public void Reset() {
        mCurrentX = mWidthRange.Get();
    }
}
