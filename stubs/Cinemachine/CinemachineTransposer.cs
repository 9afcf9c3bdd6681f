// Stand-in for Cinemachine's CinemachineTransposer: holds the follow offset.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset;
    }
}
