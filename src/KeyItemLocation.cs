/*
 * Marks a spot whose sprite is hidden on enable and moves a given object into it as a sibling,
 * keeping it in objectReference.
 */
using UnityEngine;

public class KeyItemLocation : MonoBehaviour {
    public SpriteRenderer ownRenderer;
    public GameObject objectReference;
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable() {
        ownRenderer.enabled = false;
    }

    /// <summary>
    /// Copies the world position but not the rotation, and sets local scale to 1 after reparenting.
    /// </summary>
    public void Replace(GameObject go) {
        go.transform.SetParent(transform.parent);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        ownRenderer.enabled = false;
        objectReference = go;
    }
}
