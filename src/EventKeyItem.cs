/*
 * A pooled key item with an id and UI icon that can swap itself for another object and return to
 * the KeyItemSpawner pool.
 */
using PathologicalGames;
using UnityEngine;

public class EventKeyItem : MonoBehaviour
{
    public string id;
    public Sprite icon;

    public void Replace(GameObject go)
    {
        go.transform.SetParent(transform.parent);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        PoolManager.Pools["KeyItemSpawner"].Despawn(transform);
    }

    //hack reset on pool despawn
    void OnDisable()
    {
        // activeSelf is still true only when a parent was deactivated, so only that case despawns
        // here.
        if (PoolManager.Pools.ContainsKey("KeyItemSpawner") && PoolManager.Pools["KeyItemSpawner"].IsSpawned(transform) && gameObject.activeSelf)
        {
            PoolManager.Pools["KeyItemSpawner"].Despawn(transform);
        }
    }

}
