/*
 * Calls whatever is wired to the Inspector-assigned UnityEvent each time this component or its
 * GameObject is disabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnDisableEvent : MonoBehaviour {

	[SerializeField]UnityEvent onDisableEvent;

	void OnDisable () {
        onDisableEvent.Invoke();
	}
}
