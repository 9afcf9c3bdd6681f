// Stand-in for UnityEngine.ICanvasRaycastFilter: lets a UI element refuse pointer hits.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
