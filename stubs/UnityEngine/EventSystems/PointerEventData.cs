// Plain stand-in for the Unity engine: what the event system hands to a pointer handler.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
