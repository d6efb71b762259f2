/*
 * Unity asset grouping an array of EventKeyItem entries with three Sector prefab references.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "EventConfig")]
public class EventConfig : ScriptableObject {

    public EventKeyItem[] keyItems;

    public Sector transitionSectorPrefab;
    public Sector keyItemsAreaPrefab;
    public Sector eventSectorPrefab;
}
