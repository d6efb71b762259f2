// Stand-in for MoreMountains.Tools' list extensions: Shuffle reorders a list in place with
// UnityEngine.Random. Being on IList<T>, it is picked over LINQ's Shuffle (which returns a copy).
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMListExtensions
    {
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }
}
