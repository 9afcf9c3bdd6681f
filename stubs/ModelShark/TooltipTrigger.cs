// Stand-in for ModelShark's TooltipTrigger: a component switched on and off; no tooltip is shown.
using UnityEngine;

namespace ModelShark
{
    public class TooltipTrigger : MonoBehaviour
    {
        public void ForceHideTooltip()
        {
        }
    }
}
