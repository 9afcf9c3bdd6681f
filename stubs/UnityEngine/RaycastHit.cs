// Stand-in for UnityEngine.RaycastHit: what a physics ray hit and where.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; internal set; }

        internal float distance;
    }
}
