using UnityEngine;

/// <summary>
/// Scene-wide single instance of T: the cached instance while it lives, otherwise the first active
/// T found in the scene, otherwise null.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
