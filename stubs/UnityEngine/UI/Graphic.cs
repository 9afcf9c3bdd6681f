// Stand-in for UnityEngine.UI.Graphic: the base of drawn UI elements (colour, material), which pointer raycasts hit.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }
}
