using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// Carries no state; its Start and Update bodies run but do nothing.
/// </summary>
public class Enemy : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
