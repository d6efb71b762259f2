/*
 * Singleton that slides the top and bottom letterbox bars between configured out and in local y
 * positions. The bars snap to out whenever the object is enabled.
 */
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;

public class LetterboxHandler : MoreMountains.Tools.Singleton<LetterboxHandler> {
    public GameObject topBar;
    public GameObject bottomBar;

    public float topBarOutPosition;
    public float topBarInPosition;

    public float bottomBarOutPosition;
    public float bottomBarInPosition;

    // Start is called before the first frame update
    void Start() { }

    void OnEnable() {
        topBar.transform.localPosition = new Vector3(0, topBarOutPosition, 0);
        bottomBar.transform.localPosition = new Vector3(0, bottomBarOutPosition, 0);
    }

    public void SetBarVisibility(float percentage) {
        // A percentage of 0 gives the out position and 1 gives the in position. For example, out
        // 10, in 6 and 0.5 give 10 - 4 * 0.5 = 8. Values are not clamped.
        float topBarCurr = topBarOutPosition - ((topBarOutPosition - topBarInPosition) * percentage);
        topBar.transform.localPosition = new Vector3(0, topBarCurr, 0);

        float botBarCurr = bottomBarOutPosition + ((bottomBarInPosition - bottomBarOutPosition) * percentage);
        bottomBar.transform.localPosition = new Vector3(0, botBarCurr, 0);
    }
}
