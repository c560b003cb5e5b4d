/*
 * Keeps one persistent swipe host, built by Create. Each frame it reads the mouse, scales the
 * position to screen fractions and logs the raw pixel position. It then runs touch and direction
 * steps whose bodies are empty.
 */
using UnityEngine;

[AddComponentMenu("Prisavio/Input/NoSwipe")]
public class NoSwipe :MonoBehaviour{
    private const float kSwipeThreshold = 0.025f;
    private const float kSwipeDiagonalThreshold = 0.25f;

    //---------------------------------------

    public enum SwipeDir {
        kUp, kDown, kLeft, kRight, kLeftUp, kLeftDown, kRightUp, kRightDown, kNone
    };

    //---------------------------------------

    private static NoSwipe sGlobalInstance;
    private bool mIsSwipeThresholdBroken;
    private bool mIsTouching;
    private SwipeDir mSwipeDir;

    public static void Create() {
        // sGlobalInstance is set in the new object's Start, not here, so it stays null until that
        // Start runs.
        if(sGlobalInstance == null) {
            GameObject gameObject =new GameObject();
            gameObject.name = "[NoSwipe]";
            gameObject.AddComponent<NoSwipe>();
        }
    }

    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    private void Start() {
        sGlobalInstance = gameObject.GetComponent<NoSwipe>();
        sGlobalInstance.mIsSwipeThresholdBroken = false;
        sGlobalInstance.mIsTouching = false;
    }

    /// <summary>
    /// Clearing the static lets a later Create build a new host.
    /// </summary>
    private void OnDestroy() {
        mIsSwipeThresholdBroken = false;
        mIsTouching = false;
        mSwipeDir = SwipeDir.kNone;
        sGlobalInstance = null;
    }

    private void Update() {
        UpdateNormalizedMouse();
        UpdateIsTouching();
        UpdateSwipeDir();
    }

    private void UpdateNormalizedMouse() {
        Vector3 mousePosition = Input.mousePosition;
        // Dividing by Screen.width and Screen.height maps on-screen positions to 0..1: x 480 on a
        // screen 960 wide gives 0.5.
        mousePosition = new Vector3(mousePosition.x / Screen.width, mousePosition.y / Screen.height, mousePosition.z);
        Debug.Log("Mouse: " + Input.mousePosition.x + ", " + Input.mousePosition.y);
    }

    private void UpdateIsTouching() {
    }

    private void UpdateSwipeDir() {
    }
}
