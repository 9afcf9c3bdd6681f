// Stand-in for UnityEngine.Collision and ContactPoint: what a collision message carries.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }

        public ContactPoint[] contacts { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 normal { get; internal set; }
    }
}
