// Stand-in for UnityEngine.UI.Selectable: the base of controls, with interactable and tint colours.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }
}
