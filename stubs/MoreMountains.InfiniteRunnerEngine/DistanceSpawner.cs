// Stand-in for the Infinite Runner Engine's DistanceSpawner: each time the level's distance has
// grown by Gap since the last spawn, takes an object from the ObjectPooler on this GameObject,
// places it at the spawner and activates it.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public abstract class DistanceSpawner : MonoBehaviour
    {
        /// <summary>Distance travelled between two spawns.</summary>
        public float Gap = 10f;

        protected float _lastSpawnDistance;

        protected virtual void Update()
        {
            LevelManager level = LevelManager.Instance;
            if (level == null || level.DistanceTraveled - _lastSpawnDistance < Gap)
            {
                return;
            }
            _lastSpawnDistance = level.DistanceTraveled;
            GameObject spawned = GetSpawnable();
            if (spawned == null)
            {
                return;
            }
            spawned.transform.position = transform.position;
            spawned.SetActive(true);
        }

        /// <summary>The object to spawn (DistanceSpawnerCustom: from the PoolHelper on this GameObject).</summary>
        protected abstract GameObject GetSpawnable();
    }
}
