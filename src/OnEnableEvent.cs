/*
 * Calls whatever is wired to the Inspector-assigned UnityEvent each time this component or its
 * GameObject is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableEvent : MonoBehaviour {

    [SerializeField] UnityEvent onEnableEvent;
	
	void OnEnable () {
		
        onEnableEvent.Invoke();
	}
}
