/*
 * Keeps one focused object among instances: Focus fires onFocus and broadcasts UNFOCUS, and each
 * listening instance that held focus answers by firing onUnfocus.
 */
using UnityEngine;
using UnityEngine.Events;
using com.ootii.Messages;

public class OnFocusToggle : MonoBehaviour {

	//fields
	[SerializeField] UnityEvent onFocus;
	[SerializeField] UnityEvent onUnfocus;
	bool isCurrentFocus;

	// Use this for initialization
	void Start () {
		isCurrentFocus = false;
	}

	void OnEnable() {
		MessageDispatcher.AddListener("UNFOCUS", Unfocus);
	}

	void OnDisable() {
		MessageDispatcher.RemoveListener("UNFOCUS", Unfocus);
	}

	void OnDestroy() {
		MessageDispatcher.RemoveListener("UNFOCUS", Unfocus);
	}

	public void Focus() {

		if (isCurrentFocus == false) {
			onFocus.Invoke();

			MessageDispatcher.SendMessage("UNFOCUS", 0f);
			// This is set only after the broadcast, so if this instance's own Unfocus handler
			// runs, it sees false and skips onUnfocus.
			isCurrentFocus = true;
		}
	}

	public void Unfocus(IMessage message) {

		if (isCurrentFocus == true) {
			onUnfocus.Invoke();
		}

		isCurrentFocus = false;
	}
}
