// Stand-in for UnityEngine.EventSystems.PointerEventData: a pointer event at a screen position.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
