// Stand-in for Unity's UnityEngine.UI: images keep their colour and sprite, selectables their
// interactable flag. Nothing is drawn or laid out, and no pointer is cast at the graphics.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>Lays out its children in a grid (nothing is laid out here).</summary>
    public class GridLayoutGroup : MonoBehaviour
    {
    }

    /// <summary>Finds the canvas graphics under a pointer (no pointer is cast here).</summary>
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
