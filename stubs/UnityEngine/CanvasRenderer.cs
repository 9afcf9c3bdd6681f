// Stand-in for UnityEngine.CanvasRenderer: holds the alpha a UI element is drawn with.
namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        [SerializeField] float m_Alpha = 1f;

        public void SetAlpha(float alpha)
        {
            m_Alpha = alpha;
        }
    }
}
