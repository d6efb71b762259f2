/*
 * Serializable text-and-sprite pair, editable in the inspector wherever embedded as a field.
 */
using UnityEngine;

[System.Serializable]
public class TutorialStep {
	public string stepText;
	public Sprite stepScreenshot;
}
