/*
 * Runs a step-by-step tutorial from a TutorialSteps asset, showing each step's screenshot and
 * text. Enabling the object resets it to step 0, and NextStep advances it. Passing the last step
 * calls CloseTutorial. During a game in progress, CloseTutorial either shows the boost UI group or
 * starts the game directly, and records that the tutorial was shown. It then raises OnTutorialEnd
 * and hides the Tutorial element.
 */
using DoozyUI;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {
    public TutorialSteps steps;
    public Image screenshotHolder;
    public TextMeshProUGUI stepText;

    private int currentStep = 0;

    public string nextUIElemGroup;
    public UnityEvent OnTutorialEnd;
    // Start is called before the first frame update
    void Start() { }

    // Update is called once per frame
    void Update() { }

    void OnEnable() {
        Init();
    }

    public void Init() {
        // With no steps, the method only logs, and currentStep keeps its value.
        if (steps != null && steps.steps.Length > 0) {
            screenshotHolder.sprite = steps.steps[0].stepScreenshot;
            stepText.text = steps.steps[0].stepText;
            currentStep = 0;
        } else {
            Debug.Log("TutorialScript: No steps defined.");
        }
    }

    public void NextStep() {
        currentStep++;
        // With 3 steps, the third NextStep call moves currentStep to 3 and closes the tutorial.
        if (currentStep >= steps.steps.Length) {
            CloseTutorial();
        } else {
            screenshotHolder.sprite = steps.steps[currentStep].stepScreenshot;
            stepText.text = steps.steps[currentStep].stepText;
        }
    }

    public void CloseTutorial() {
        LevelManagerCustom lmc;

        // Outside GameInProgress, the tutorial closes without starting play or saving the shown
        // flag.
        if (GameManager.Instance.Status == GameManager.GameStatus.GameInProgress)
        {
            if (!string.IsNullOrEmpty(nextUIElemGroup)) {
                lmc = FindObjectOfType<LevelManagerCustom>();
                // When boosts can be bought, the named UI group is shown and the game is not
                // started here.
                if (lmc.CanBuyBoosts()) {
                    UIManager.ShowUiElement(nextUIElemGroup);
                } else {
                    lmc.StartGame();
                    lmc.HandleBoosts();
                    GameUIManager.Instance.ShowGameplayHUD();
                }
            }

            PlayerPrefs.SetInt(ProbinsyanoConstants.HAS_SHOWN_TUTORIAL, 1);
        }
        
        if (OnTutorialEnd != null) {
            OnTutorialEnd.Invoke();
        }

        // The step index is reset so the tutorial starts from the beginning next time.
        currentStep = 0;
        UIManager.HideUiElement("Tutorial");
    }
}
