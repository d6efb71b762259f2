// Stand-in for MoreMountains.Tools' Singleton<T>: the same lookup as the game's own Singleton<T>
// (the cached instance while it lives, else the first active T in the scene, else null).
using UnityEngine;

namespace MoreMountains.Tools
{
    public class Singleton<T> : global::Singleton<T> where T : Component
    {
    }
}
