/*
 * Turns EasyTouch touches and Unity Input Manager buttons into the up and down button calls of the
 * engine's InputManager base class. Update handles the keyboard bindings each frame, while touches
 * arrive through EasyTouch handlers that are attached in OnEnable and detached in OnDisable and
 * OnDestroy. A first-finger touch on the left half of the screen acts as the up button and one on
 * the right half as the down button, and touches over a UI element are ignored. The position
 * stored on touch start decides which button is released on touch up. Both touch and keyboard
 * input are dropped while control is disabled or the game is paused or over.
 */
using HedgehogTeam.EasyTouch;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.UI;

public class InputManagerCustom : MoreMountains.InfiniteRunnerEngine.InputManager {
    public enum ControlType {
        SWIPE,
        TWO_BUTTON
    }

    /// <summary>
    /// Set on a first-finger touch start that passes the disabled check, even when the touch is
    /// over UI; On_TouchUp reads its x to choose which button to release.
    /// </summary>
    public Vector3 touchStartPosition;
    public Camera uiCamera;
    public ControlType controlType;
    public bool disableControl;

    /// <summary>
    /// True when the inspector flag is set or the GameManager status is Paused or GameOver; the
    /// touch handlers and HandleKeyboard return early on it.
    /// </summary>
    private bool IsControlDisabled {
        get {
            return disableControl ||
                   GameManager.Instance.Status == GameManager.GameStatus.Paused ||
                   GameManager.Instance.Status == GameManager.GameStatus.GameOver;
        }
    }

    public float toleranceValue = .5f;

    /// <summary>
    /// Replaces the base Update; keys are polled here each frame, and touches reach this class
    /// through the EasyTouch event handlers rather than by polling.
    /// </summary>
    protected override void Update() {
        HandleKeyboard();
        HandleTouch();
    }

    private void HandleTouch() {
        if (Input.GetMouseButtonDown(0)) {
        }
    }

    private void OnEnable() {
        SubscribeEvents();
    }

    private void OnDisable() {
        UnsubscribeEvents();
    }

    /// <summary>
    /// Unsubscribes again; removing a handler that is no longer attached to a C# event does
    /// nothing, so running after OnDisable is harmless.
    /// </summary>
    private void OnDestroy() {
        UnsubscribeEvents();
    }

    /// <summary>
    /// The EasyTouch events are static, so handlers stay attached past this component's lifetime
    /// unless removed; each += here has a matching -= in UnsubscribeEvents.
    /// </summary>
    void SubscribeEvents() {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;

        EasyTouch.On_LongTapStart += On_LongTapStart;
        EasyTouch.On_LongTap += On_LongTap;
        EasyTouch.On_LongTapEnd += On_LongTapEnd;

        EasyTouch.On_SimpleTap += On_SimpleTap;
    }

    void UnsubscribeEvents() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;

        EasyTouch.On_LongTapStart -= On_LongTapStart;
        EasyTouch.On_LongTap -= On_LongTap;
        EasyTouch.On_LongTapEnd -= On_LongTapEnd;

        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    void On_SwipeStart(Gesture gesture) {
        if (controlType == ControlType.SWIPE) {
            if (gesture.swipe == EasyTouch.SwipeDirection.Down) {
                DownButtonDown();
            }

            if (gesture.swipe == EasyTouch.SwipeDirection.Up) {
                if (gesture.pickedUIElement != null) {
                    return;
                }

                UpButtonDown();
            }
        }
    }

    void On_Swipe(Gesture gesture) {
        if (controlType == ControlType.SWIPE) {
            if (gesture.swipe == EasyTouch.SwipeDirection.Down) {
                DownButtonPressed();
            }

            if (gesture.swipe == EasyTouch.SwipeDirection.Up) {
                if (gesture.pickedUIElement != null) {
                    return;
                }

                UpButtonPressed();
            }
        }
    }

    void On_SwipeEnd(Gesture gesture) {
        var swipeAngle = gesture.GetSwipeOrDragAngle();
        if (controlType == ControlType.SWIPE) {
            if (gesture.swipe == EasyTouch.SwipeDirection.Down) {
                DownButtonUp();
            }

            if (gesture.swipe == EasyTouch.SwipeDirection.Up) {
                if (gesture.pickedUIElement != null) {
                    return;
                }

                UpButtonUp();
            }
        }
    }

    /// <summary>
    /// Only finger index 0 counts, so a second finger cannot press the other button. The start
    /// position is stored before the UI check, so the matching touch up still knows which side the
    /// finger began on.
    /// </summary>
    void On_TouchStart(Gesture gesture) {
        if (IsControlDisabled) {
            return;
        }

        if (gesture.fingerIndex != 0) {
            return;
        }

        touchStartPosition = gesture.position;
        // The split is at half the screen width: on a 1080-pixel-wide screen it lies at 540, so x
        // = 300 presses up and x = 800 presses down.
        if (gesture.position.x < Screen.width / 2f) {
            if (gesture.pickedUIElement != null) {
                return;
            }

            UpButtonDown();
        }
        else {
            if (gesture.pickedUIElement != null) {
                return;
            }

            DownButtonDown();
        }
    }

    /// <summary>
    /// Reports the held state each frame while finger 0 stays down; it uses the current position,
    /// so moving the finger across the middle changes which button is reported as held.
    /// </summary>
    void On_TouchDown(Gesture gesture) {
        if (IsControlDisabled) {
            return;
        }

        if (gesture.fingerIndex != 0) {
            return;
        }

        if (gesture.position.x < Screen.width / 2f) {
            if (gesture.pickedUIElement != null) {
                return;
            }

            UpButtonPressed();
        }
        else {
            if (gesture.pickedUIElement != null) {
                return;
            }

            DownButtonPressed();
        }
    }

    /// <summary>
    /// The side is taken from where the finger started, not from where it lifts, so the button
    /// that was pressed is the one released.
    /// </summary>
    void On_TouchUp(Gesture gesture) {
        if (IsControlDisabled) {
            return;
        }

        if (gesture.fingerIndex != 0) {
            return;
        }

        if (touchStartPosition.x < Screen.width / 2f) {
            if (gesture.pickedUIElement != null) {
                return;
            }

            UpButtonUp();
            // The return keeps a left-side release from also reaching the down-button release
            // below.
            return;
        }

        if (gesture.pickedUIElement != null) {
            return;
        }

        DownButtonUp();
    }

    void On_LongTapStart(Gesture gesture) { }

    void On_LongTap(Gesture gesture) { }

    void On_LongTapEnd(Gesture gesture) { }

    void On_SimpleTap(Gesture gesture) {
        if (gesture.pickedUIElement != null) { }
    }

    /// <summary>
    /// Called every frame, looks for key bindings, and triggers the corresponding input events
    /// </summary>
    protected override void HandleKeyboard() {
        // When disabled, no binding is passed on, Pause included.
        if (IsControlDisabled) {
            return;
        }
        
        // GetButtonDown and GetButtonUp are true only on the frame of the edge and GetButton on
        // each frame the key is held, so on the press frame both the Down and the Pressed calls
        // are made.
        if (Input.GetButtonDown("Pause")) {
            PauseButtonDown();
        }

        if (Input.GetButtonUp("Pause")) {
            PauseButtonUp();
        }

        if (Input.GetButton("Pause")) {
            PauseButtonPressed();
        }

        if (Input.GetButtonDown("MainAction")) {
            MainActionButtonDown();
        }

        if (Input.GetButtonUp("MainAction")) {
            MainActionButtonUp();
        }

        if (Input.GetButton("MainAction")) {
            MainActionButtonPressed();
        }

        if (Input.GetButtonDown("Left")) {
            LeftButtonDown();
        }

        if (Input.GetButtonUp("Left")) {
            LeftButtonUp();
        }

        if (Input.GetButton("Left")) {
            LeftButtonPressed();
        }

        if (Input.GetButtonDown("Right")) {
            RightButtonDown();
        }

        if (Input.GetButtonUp("Right")) {
            RightButtonUp();
        }

        if (Input.GetButton("Right")) {
            RightButtonPressed();
        }

        if (Input.GetButtonDown("Up")) {
            UpButtonDown();
        }

        if (Input.GetButtonUp("Up")) {
            UpButtonUp();
        }

        if (Input.GetButton("Up")) {
            UpButtonPressed();
        }

        if (Input.GetButtonDown("Down")) {
            DownButtonDown();
        }

        if (Input.GetButtonUp("Down")) {
            DownButtonUp();
        }

        if (Input.GetButton("Down")) {
            DownButtonPressed();
        }
    }
}
