/*
 * Raises onButtonTap on a pointer click, but only while the sibling Selectable fetched in Awake is
 * interactable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonTapEvent : MonoBehaviour, IPointerClickHandler {

	//fields
	[SerializeField] Selectable currentSelectable;

	//public
	public UnityEvent onButtonTap;

	void Awake() {
		// Replaces any value assigned in the Inspector.
		currentSelectable = GetComponent<Selectable>();
	}

	public void OnPointerClick(PointerEventData eventData){
		if (currentSelectable.interactable) {
			onButtonTap.Invoke();
		}
	}
}
