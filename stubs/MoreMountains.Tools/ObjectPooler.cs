// Stand-in for MoreMountains.Tools' ObjectPooler: the pool base the game's PoolHelper fills in.
// Start fills the pool; GetPooledGameObject hands out an object from it.
using UnityEngine;

namespace MoreMountains.Tools
{
    public abstract class ObjectPooler : MonoBehaviour
    {
        protected virtual void Start()
        {
            FillObjectPool();
        }

        protected abstract void FillObjectPool();

        public abstract GameObject GetPooledGameObject();
    }
}
