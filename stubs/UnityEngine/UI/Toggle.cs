// Stand-in for UnityEngine.UI.Toggle: holds whether it is on.
namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public bool isOn;
    }
}
