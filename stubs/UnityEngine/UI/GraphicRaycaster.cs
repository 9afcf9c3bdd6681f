// Stand-in for UnityEngine.UI.GraphicRaycaster: marks a canvas whose graphics pointer raycasts can hit.
namespace UnityEngine.UI
{
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
