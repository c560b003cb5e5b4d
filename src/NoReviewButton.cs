/*
 * Review button: on press it records the review in a stored bool stat, opens the platform's store
 * page using NoReview's URLs and raises HandleReviewed.
 */
using UnityEngine;

[RequireComponent(typeof(NoButton))]
public class NoReviewButton : MonoBehaviour{
    public string mAppId;
    public string mAndroidBundleId;
    public string mIsReviewedStatKey;
    private NoStatBool mIsReviewedStat;
    public delegate void OnAction();
    public event OnAction HandleReviewed;

    private void Awake() {
        // An empty field takes NoDevice.sBundleId instead.
        mAndroidBundleId = mAndroidBundleId == "" ? NoDevice.sBundleId : mAndroidBundleId;
        NoButton button = gameObject.GetComponent<NoButton>();
        button.HandleButtonTriggered += OnButton;

        // Null when no NoStatBool in the scene carries mIsReviewedStatKey.
        mIsReviewedStat = NoStats.sInstance.GetStat<NoStatBool>(mIsReviewedStatKey);
    }

    private void OnButton() {
        //Save it
        mIsReviewedStat.SetStat(true);

        Application.OpenURL(Application.platform == RuntimePlatform.Android ? 
            NoReview.sPlayStoreReviewURL + mAndroidBundleId : 
            string.Format(NoReview.sAppStoreReviewURL, mAppId));

        if(HandleReviewed != null) HandleReviewed();
    }
}
