// Stand-in for DoozyUI: nothing is animated or drawn. UIManager keeps the names of the shown UI
// elements and makes notifications: a GameObject with a UINotification, a container that is
// visible or not, "title" and "message" children holding TextMeshProUGUI texts, and named buttons
// with callbacks. Stand-in only: UIManager.ShownElements, UIManager.Notifications and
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
        /// <summary>Queued notifications not yet hidden; the first one is showing.</summary>
        static readonly List<UINotification> queue = new List<UINotification>();

        static UIManager()
        {
            EngineLoop.Resetting += () =>
            {
                ShownElements.Clear();
                Notifications.Clear();
                queue.Clear();
            };
        }

        /// <summary>instantAction (no animation) changes nothing here.</summary>
        public static void ShowUiElement(string elementName, bool instantAction = false) => ShownElements.Add(elementName);

        /// <summary>instantAction and shouldDisable change nothing here.</summary>
        public static void HideUiElement(string elementName, bool instantAction = false, bool shouldDisable = true)
        {
            ShownElements.Remove(elementName);
        }

        public static UINotification ShowNotification(string prefabName, float lifetime, bool addToNotificationQueue = false,
            string title = null, string message = null, Sprite icon = null, string[] buttonNames = null,
            string[] buttonTexts = null, UnityAction[] buttonCallbacks = null, UnityAction hideCallback = null)
        {
            var n = Make(new GameObject(prefabName), lifetime, icon, hideCallback);
            n.title.GetComponent<TextMeshProUGUI>().text = title ?? string.Empty;
            n.message.GetComponent<TextMeshProUGUI>().text = message ?? string.Empty;
            n.buttonNames = buttonNames ?? new string[0];
            n.buttonTexts = buttonTexts ?? n.buttonNames;
            n.buttonCallbacks = buttonCallbacks ?? new UnityAction[0];
            return Show(n, addToNotificationQueue);
        }

        public static UINotification ShowNotification(string prefabName, float lifetime, bool addToNotificationQueue, Sprite icon, UnityAction hideCallback)
        {
            return Show(Make(new GameObject(prefabName), lifetime, icon, hideCallback), addToNotificationQueue);
        }

        /// <summary>Shows a copy of the prefab; a UINotification on it keeps its texts and buttons.</summary>
        public static UINotification ShowNotification(GameObject prefab, float lifetime, bool addToNotificationQueue, UnityAction hideCallback = null)
        {
            return Show(Make(Object.Instantiate(prefab), lifetime, null, hideCallback), addToNotificationQueue);
        }

        static UINotification Make(GameObject go, float lifetime, Sprite icon, UnityAction hideCallback)
        {
            UINotification n = go.GetComponent<UINotification>();
            n = n != null ? n : go.AddComponent<UINotification>();
            n.notificationContainer = n.notificationContainer != null ? n.notificationContainer : Child(go, "NotificationContainer").AddComponent<UIElement>();
            n.title = n.title != null ? n.title : Text(go, "title");
            n.message = n.message != null ? n.message : Text(go, "message");
            n.icon = icon != null ? icon : n.icon;
            n.lifetime = lifetime;
            n.hideCallback = hideCallback;
            return n;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        static GameObject Text(GameObject parent, string name)
        {
            GameObject go = Child(parent, name);
            go.AddComponent<TextMeshProUGUI>();
            return go;
        }

        /// <summary>A queued notification waits until the queued ones before it are hidden.</summary>
        static UINotification Show(UINotification n, bool addToQueue)
        {
            Notifications.Add(n);
            if (addToQueue)
            {
                queue.Add(n);
            }
            n.notificationContainer.isVisible = !addToQueue || queue[0] == n;
            return n;
        }

        internal static void Hidden(UINotification n)
        {
            bool wasShowing = queue.Count > 0 && queue[0] == n;
            queue.Remove(n);
            if (wasShowing && queue.Count > 0)
            {
                queue[0].notificationContainer.isVisible = true;
            }
        }
    }

    public class UINotification : MonoBehaviour
    {
        public UIElement notificationContainer;
        public GameObject title;
        public GameObject message;
        public Sprite icon;
        public string[] buttonNames = new string[0];
        public string[] buttonTexts = new string[0];
        public UnityAction[] buttonCallbacks = new UnityAction[0];
        /// <summary>Seconds shown, in unscaled time as UI runs while paused; 0 or less: until hidden.</summary>
        public float lifetime;
        public UnityAction hideCallback;
        float shownFor;
        bool hidden;

        void Update()
        {
            if (!hidden && lifetime > 0f && notificationContainer.isVisible && (shownFor += Time.unscaledDeltaTime) >= lifetime)
            {
                HideNotification(false);
            }
        }

        /// <summary>Hides it, calls the hide callback and destroys it.</summary>
        public void HideNotification(bool instantAction = false)
        {
            if (hidden)
            {
                return;
            }
            hidden = true;
            notificationContainer.isVisible = false;
            hideCallback?.Invoke();
            UIManager.Hidden(this);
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
