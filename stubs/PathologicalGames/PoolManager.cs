// Stand-in for PathologicalGames' PoolManager: named SpawnPools of prefab copies. Spawn reuses a
// despawned copy of the named prefab or instantiates one under the pool; Despawn marks a copy
// free, then deactivates it. PoolManager.Pools is cleared when the engine loop resets.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>The awake pools by pool name.</summary>
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

        static PoolManager() { EngineLoop.Resetting += Pools.Clear; }
    }

    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The prefabs it spawns copies of, found by name.</summary>
        public List<Transform> prefabs = new List<Transform>();

        readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>();
        readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();

        /// <summary>Registers under its GameObject's name.</summary>
        void Awake()
        {
            PoolManager.Pools[name] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(name, out var p) && p == this)
            {
                PoolManager.Pools.Remove(name);
            }
        }

        /// <summary>An active copy of the named prefab, under this pool.</summary>
        public Transform Spawn(string prefabName)
        {
            Transform t = null;
            if (despawned.TryGetValue(prefabName, out var free))
            {
                free.RemoveAll(x => x == null);
                if (free.Count > 0)
                {
                    t = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (t == null)
            {
                var prefab = prefabs.Find(p => p != null && p.name == prefabName);
                if (prefab == null)
                {
                    throw new System.ArgumentException("Pool " + name + " has no prefab " + prefabName);
                }
                t = Instantiate(prefab.gameObject).transform;
                t.name = prefabName;
            }
            t.SetParent(transform);
            spawned[t] = prefabName;
            t.gameObject.SetActive(true);
            return t;
        }

        /// <summary>Marks the copy free, then deactivates it.</summary>
        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance, out var prefabName))
            {
                Debug.LogWarning("Pool " + name + " did not spawn " + instance.name);
                return;
            }
            if (!despawned.TryGetValue(prefabName, out var free))
            {
                despawned[prefabName] = free = new List<Transform>();
            }
            free.Add(instance);
            instance.gameObject.SetActive(false);
        }

        public bool IsSpawned(Transform instance)
        {
            return instance != null && spawned.ContainsKey(instance);
        }
    }
}
