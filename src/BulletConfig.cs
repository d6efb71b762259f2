/*
 * Unity asset, creatable from the Create menu, holding one speed value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "BulletConfig")]
public class BulletConfig : ScriptableObject {

    public float speed;
}
