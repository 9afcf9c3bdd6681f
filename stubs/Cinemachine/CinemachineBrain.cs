// Stand-in for Cinemachine's CinemachineBrain: holds whether it ignores the time scale.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour
    {
        public bool m_IgnoreTimeScale;
    }
}
