// Stand-in for UnityEngine.UI.LayoutElement: holds the preferred size for layout.
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
    }
}
