/*
 * Review prompt that counts launches in a stored int stat. Once the count reaches
 * mApplicationLaunchCount and a stored bool says no review was given, it shows itself with a
 * fade-in. Accept records the review and opens the store page for the platform, while decline only
 * hides the prompt. Both fade out before the object is switched off.
 */
using UnityEngine;

[AddComponentMenu("Prisavio/Gui/NoReview")]
[RequireComponent(typeof(NoScreenSpace))]
public class NoReview :MonoBehaviour{
    /// <summary>
    /// {0} is filled with mAppId; NoReviewButton uses this same format.
    /// </summary>
    internal static readonly string sAppStoreReviewURL = @"https://itunes.apple.com/app/id{0}?ls=1&mt=8";
    internal static readonly string sPlayStoreReviewURL = @"market://details?id=";
    public int mApplicationLaunchCount;
    public string mAppId;
    public string mAndroidBundleId;
    public NoButton mAcceptButton;
    public NoButton mDeclineButton;
    public NoStatInt mLaunchCountStat;
    public NoStatBool mIsReviewedStat;
    private static bool sIsFirstStart = false;

    public delegate void OnReviewAction();
    public event OnReviewAction HandleShowReview;
    public event OnReviewAction HandleHideReview;

    /// <summary>
    /// Runs once, since the object switches itself off here: counts this launch and shows the
    /// review once mApplicationLaunchCount launches are reached, until it has been reviewed.
    /// </summary>
    private void Awake() {
        gameObject.SetActiveRecursively(false);
        mLaunchCountStat.HandleSaveStat += NoCore.EmptyOnInt;
        mAcceptButton.HandleButtonTriggered += OnAcceptHit;
        mDeclineButton.HandleButtonTriggered += OnDeclineHit;

        // Counting before the check means the launch that reaches the count shows the prompt: from
        // a stored 0 and a count of 3, the third launch does.
        mLaunchCountStat.SetStat(mLaunchCountStat.value + 1, true);
        if(mLaunchCountStat.value >= mApplicationLaunchCount && mIsReviewedStat.value == false) Show();
    }

    private void Hide(bool inIsBroadcast) {
        // The object is switched off only in the fade's completion callback, after it has faded
        // out.
        StartCoroutine(NoCore.ChangeCanvasGroupAlpha(gameObject, 0.0f, 0.0f, 0.5f, NoCore.EmptyDelegate, ()=> {
            gameObject.SetActiveRecursively(false);
        }));

        if(inIsBroadcast == true) {
            if(HandleHideReview != null) HandleHideReview();
        }
    }

    private void OnAcceptHit() {
        Hide(true);

        //Save it
        mIsReviewedStat.SetStat(true);

        // Android opens the Play Store link with the bundle id appended; every other platform gets
        // the App Store format.
        Application.OpenURL(Application.platform == RuntimePlatform.Android ? sPlayStoreReviewURL + mAndroidBundleId : string.Format(sAppStoreReviewURL, mAppId));
    }

    private void OnDeclineHit() {
        Hide(true);
    }

    private void Show() {
        // Activation comes first, since a coroutine cannot start on an inactive object.
        gameObject.SetActiveRecursively(true);

        StartCoroutine(NoCore.ChangeCanvasGroupAlpha(gameObject, 1.0f, 0.0f, 0.5f, NoCore.EmptyDelegate, NoCore.EmptyDelegate));

        if(HandleShowReview != null) HandleShowReview();
    }
}
