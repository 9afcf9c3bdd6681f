// Stand-in for UnityEngine.Physics: ray and sphere queries against the enabled Sphere and Box colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        static IEnumerable<Collider> Candidates(int layerMask)
        {
            foreach (Component c in Loop.components.ToArray())
                if (c is Collider col && !col.m_Destroyed && col.enabled && col.gameObject.activeInHierarchy && (layerMask & (1 << col.gameObject.layer)) != 0)
                    yield return col;
        }

        /// <summary>The nearest hit within maxDistance on a layer of the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider c in Candidates(layerMask))
            {
                if (c.Raycast(ray, maxDistance, out float d) && (!hit || d < hitInfo.distance))
                {
                    hit = true;
                    // The hit sets only collider, point and distance here, whereas Unity also
                    // fills in the surface normal.
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                }
            }
            return hit;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Candidates(layerMask))
                if (c.Overlaps(position, radius))
                    found.Add(c);
            return found.ToArray();
        }
    }
}
