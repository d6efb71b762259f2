/*
 * Calling footstep() invokes the UnityEvent assigned in the inspector.
 */
using UnityEngine.Events;

public class SpineFootStepEventHandler : UnityEngine.MonoBehaviour {
	public UnityEvent OnSpineEvent;

	[Spine.Unity.SpineEvent]
	public string eventName = string.Empty;

	public void footstep() {
		OnSpineEvent.Invoke();
	}
}
