// Stand-in for UnityEngine.Rigidbody: holds a velocity that forces change (unit mass); nothing integrates it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime : force;
        }

        /// <summary>A push away from the centre, fading to nothing at radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius)
                return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce(d.normalized * explosionForce * falloff, mode);
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }
}
