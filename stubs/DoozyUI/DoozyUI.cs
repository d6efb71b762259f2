// Stand-in for DoozyUI: nothing is animated or drawn. UIManager keeps the names of the shown UI
// elements and makes notifications: a GameObject with a UINotification, a container that is
// visible or not, a "message" child holding a TextMeshProUGUI text, and named buttons with
// callbacks. Stand-in only: UIManager.ShownElements, UIManager.Notifications and
// UINotification.Press(buttonName). All is cleared when the engine loop resets.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace DoozyUI
{
    /// <summary>The same lookup as the game's own Singleton&lt;T&gt;.</summary>
    public class Singleton<T> : global::Singleton<T> where T : Component
    {
    }

    /// <summary>A piece of UI that is visible or not.</summary>
    public class UIElement : MonoBehaviour
    {
        public bool isVisible;
    }

    public static class UIManager
    {
        /// <summary>Names of the UI elements shown and not hidden since.</summary>
        public static readonly HashSet<string> ShownElements = new HashSet<string>();
        /// <summary>Every notification made, oldest first.</summary>
        public static readonly List<UINotification> Notifications = new List<UINotification>();

        static UIManager()
        {
            EngineLoop.Resetting += () =>
            {
                ShownElements.Clear();
                Notifications.Clear();
            };
        }

        /// <summary>instantAction (no animation) changes nothing here.</summary>
        public static void ShowUiElement(string elementName, bool instantAction = false) => ShownElements.Add(elementName);

        /// <summary>instantAction and shouldDisable change nothing here.</summary>
        public static void HideUiElement(string elementName, bool instantAction = false, bool shouldDisable = true)
        {
            ShownElements.Remove(elementName);
        }

        /// <summary>Shown at once: the queue, title, icon, button texts and hide callback change nothing here.</summary>
        public static UINotification ShowNotification(string prefabName, float lifetime, bool addToNotificationQueue = false,
            string title = null, string message = null, Sprite icon = null, string[] buttonNames = null,
            string[] buttonTexts = null, UnityAction[] buttonCallbacks = null, UnityAction hideCallback = null)
        {
            var n = Show(new GameObject(prefabName), lifetime);
            n.message.GetComponent<TextMeshProUGUI>().text = message ?? string.Empty;
            n.buttonNames = buttonNames ?? n.buttonNames;
            n.buttonCallbacks = buttonCallbacks ?? n.buttonCallbacks;
            return n;
        }

        public static UINotification ShowNotification(string prefabName, float lifetime, bool addToNotificationQueue, Sprite icon, UnityAction hideCallback)
        {
            return Show(new GameObject(prefabName), lifetime);
        }

        /// <summary>Shows a copy of the prefab; a UINotification on it keeps its message and buttons.</summary>
        public static UINotification ShowNotification(GameObject prefab, float lifetime, bool addToNotificationQueue, UnityAction hideCallback = null)
        {
            return Show(Object.Instantiate(prefab), lifetime);
        }

        static UINotification Show(GameObject go, float lifetime)
        {
            UINotification n = go.GetComponent<UINotification>();
            n = n != null ? n : go.AddComponent<UINotification>();
            n.notificationContainer = n.notificationContainer != null ? n.notificationContainer : Child(go, "NotificationContainer").AddComponent<UIElement>();
            if (n.message == null)
            {
                n.message = Child(go, "message");
                n.message.AddComponent<TextMeshProUGUI>();
            }
            n.lifetime = lifetime;
            n.notificationContainer.isVisible = true;
            Notifications.Add(n);
            return n;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }
    }

    public class UINotification : MonoBehaviour
    {
        public UIElement notificationContainer;
        public GameObject message;
        public string[] buttonNames = new string[0];
        public UnityAction[] buttonCallbacks = new UnityAction[0];
        /// <summary>Seconds shown, in unscaled time as UI runs while paused; 0 or less: until hidden.</summary>
        public float lifetime;
        float shownFor;

        void Update()
        {
            if (lifetime > 0f && (shownFor += Time.unscaledDeltaTime) >= lifetime)
            {
                HideNotification(false);
            }
        }

        /// <summary>Hides it and destroys it.</summary>
        public void HideNotification(bool instantAction = false)
        {
            notificationContainer.isVisible = false;
            Destroy(gameObject);
        }

        /// <summary>Stand-in only: presses the named button (its callback runs), then hides it.</summary>
        public void Press(string buttonName)
        {
            int i = System.Array.IndexOf(buttonNames, buttonName);
            if (i < 0)
            {
                throw new System.ArgumentException("No button " + buttonName + " on " + name);
            }
            if (i < buttonCallbacks.Length)
            {
                buttonCallbacks[i]?.Invoke();
            }
            HideNotification(false);
        }
    }
}
