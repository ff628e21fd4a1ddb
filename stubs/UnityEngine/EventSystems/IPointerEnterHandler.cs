// Plain stand-in for the Unity engine: a UI object that learns when the pointer comes over it.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
