// Stand-in for UnityEngine.BoxCollider: a box in its transform's space.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Raycast(Ray ray, float maxDistance, out float distance)
        {
            distance = 0f;
            Matrix4x4 toWorld = transform.localToWorldMatrix, toLocal = toWorld.inverse;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center, d = toLocal.MultiplyVector(ray.direction);
            Vector3 h = size * 0.5f;
            float tMin = 0f, tMax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < -hi || oi > hi)
                        return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                    return false;
            }
            if (tMin <= 0f)
                return false;
            distance = (toWorld.MultiplyPoint3x4(o + d * tMin + center) - ray.origin).magnitude;
            return distance <= maxDistance;
        }

        internal override bool Overlaps(Vector3 point, float r)
        {
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            Vector3 p = toWorld.inverse.MultiplyPoint3x4(point) - center, h = size * 0.5f;
            Vector3 closest = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
            return (toWorld.MultiplyPoint3x4(closest + center) - point).sqrMagnitude <= r * r;
        }
    }
}
