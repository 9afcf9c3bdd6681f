// Stand-in for UnityEngine.Collider: the base of the shapes Physics queries.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The entry distance along the ray, if it enters this shape within maxDistance.</summary>
        internal abstract bool Raycast(Ray ray, float maxDistance, out float distance);

        internal abstract bool Overlaps(Vector3 center, float radius);
    }
}
