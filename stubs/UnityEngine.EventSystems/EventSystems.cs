// Stand-in for Unity's UnityEngine.EventSystems: the UI base behaviour and the pointer-click
// handler. No pointer is tracked here: a host delivers a click with
// SendMessage("OnPointerClick", new PointerEventData(EventSystem.current)).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        /// <summary>The first active event system in the scene, or null.</summary>
        public static EventSystem current => FindObjectOfType<EventSystem>();
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
