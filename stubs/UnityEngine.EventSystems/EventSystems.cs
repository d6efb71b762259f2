// Stand-in for Unity's UnityEngine.EventSystems: the event system and the pointer-click
// handler. No pointer is tracked here: a host delivers a click with
// SendMessage("OnPointerClick", new PointerEventData(null)).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
