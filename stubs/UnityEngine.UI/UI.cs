// Stand-in for Unity's UnityEngine.UI: graphics keep their colour and sprite, selectables their
// interactable flag; a Button runs onClick when clicked while active and interactable. Nothing is
// drawn or laid out, and no pointer is cast at the graphics.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.activeInHierarchy && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>Lays out its children in a grid (nothing is laid out here).</summary>
    public class GridLayoutGroup : UIBehaviour
    {
    }

    /// <summary>Finds the canvas graphics under a pointer (no pointer is cast here).</summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
