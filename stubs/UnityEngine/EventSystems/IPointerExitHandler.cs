// Plain stand-in for the Unity engine: a UI object that learns when the pointer leaves it.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
