// Stand-in for Unity's event system (UnityEngine.EventSystems): a pointer click that the host
// sends to an object reaches the EventTrigger components on it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
