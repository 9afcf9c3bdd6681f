// Stand-in for UnityEngine.EventSystems.IPointerDownHandler and IPointerUpHandler: press and release callbacks.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
