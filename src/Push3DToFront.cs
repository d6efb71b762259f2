/*
 * Applies the configured sorting layer name and order to this Renderer on every enable, including
 * in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Push3DToFront : MonoBehaviour {
    public string layerToPushTo;
    public int sortingLayerOrder;

	void OnEnable () {
        GetComponent<Renderer>().sortingLayerName = layerToPushTo;
        GetComponent<Renderer>().sortingOrder = sortingLayerOrder;
    }
}
