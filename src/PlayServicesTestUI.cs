/*
 * Shows a panel of achievement progress by moving the panel's transform into place. Each time it
 * is shown, it refreshes the achievements tracker and copies four named goal values into labels.
 * Hiding moves the panel away again instead of deactivating it.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayServicesTestUI : MonoBehaviour {
    public GraphicRaycaster loadoutRaycaster;

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI starsText;
    public TextMeshProUGUI citizensText;
    public TextMeshProUGUI costumesText;

	// Use this for initialization
	void Start () {
		
	}
	
    public void Show() {
        transform.localPosition = new Vector3(0f, 0f, 0f);

        // Initializes the tracker before allGoals is read, so the loop sees the values that
        // initialization produced.
        Singleton<AchievementsTracker>.Instance.ManualInit();
        // Goals are matched by exact, case-sensitive name, and goals with other names are ignored.
        // A label with no matching goal keeps its old text.
        foreach (Goals goal in Singleton<AchievementsTracker>.Instance.allGoals) {
            if(goal.name == "score") {
                scoreText.text = goal.currentValue + string.Empty;
            }
            if(goal.name == "stars") {
                starsText.text = goal.currentValue + string.Empty;
            }
            if(goal.name == "citizens") {
                citizensText.text = goal.currentValue + string.Empty;
            }
            if(goal.name == "costumes") {
                costumesText.text = goal.currentValue + string.Empty;
            }
        }
    }

    public void Hide() {
        // Moves the panel 1129 units down in local space; Show moves it back to the origin.
        transform.localPosition = new Vector3(0f, -1129f, 0f);
    }
}
