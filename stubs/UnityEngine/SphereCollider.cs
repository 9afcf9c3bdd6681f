// Stand-in for UnityEngine.SphereCollider: a sphere in its transform's space.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        Vector3 WorldCenter { get { return transform.localToWorldMatrix.MultiplyPoint3x4(center); } }

        float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            Vector3 oc = ray.origin - WorldCenter;
            float r = WorldRadius;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            float disc = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(disc, 0f));
            return c > 0f && disc >= 0f && distance >= 0f && distance <= maxDistance;
        }

        internal override bool Overlaps(Vector3 point, float r)
        {
            float d = WorldRadius + r;
            return (point - WorldCenter).sqrMagnitude <= d * d;
        }
    }
}
