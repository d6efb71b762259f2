/*
 * A panel whose Show method moves the object's transform back to its local origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUtil : MonoBehaviour {
	public GraphicRaycaster loadoutRaycaster;

	// Use this for initialization
	void Start () {
		
	}
	
	public void Show() {
		transform.localPosition = new Vector3 (0f, 0f, 0f);
	}

	public void Hide() {
	}
}
