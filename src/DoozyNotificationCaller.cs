/*
 * Exposes a Show method that asks DoozyUI's UIManager to display the inspector-set notification
 * prefab for lifetime, optionally queued.
 */
using UnityEngine;
using UnityEngine.Events;
using DoozyUI;

public class DoozyNotificationCaller : MonoBehaviour {

    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private float lifetime;

    [SerializeField]
    private bool addToNotificationQueue;

    public void Show() {
        UIManager.ShowNotification(prefab, lifetime, addToNotificationQueue, null);
    }
}
