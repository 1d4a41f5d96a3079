// Stand-in for the Unity engine for this project: UnityEngine.EventSystems. No input: the start calls the
// handlers of a drag with the pointer's data.

namespace UnityEngine.EventSystems;

public class EventSystem : MonoBehaviour
{
}

public struct RaycastResult
{
    public Vector2 screenPosition;
}

public class PointerEventData
{
    public PointerEventData(EventSystem eventSystem)
    {
    }

    public Vector2 position { get; set; }
    public Vector2 pressPosition { get; set; }
    public RaycastResult pointerCurrentRaycast { get; set; }
}

public interface IEventSystemHandler
{
}

public interface IBeginDragHandler : IEventSystemHandler
{
    void OnBeginDrag(PointerEventData eventData);
}

public interface IDragHandler : IEventSystemHandler
{
    void OnDrag(PointerEventData eventData);
}

public interface IEndDragHandler : IEventSystemHandler
{
    void OnEndDrag(PointerEventData eventData);
}

public interface IDropHandler : IEventSystemHandler
{
    void OnDrop(PointerEventData eventData);
}
