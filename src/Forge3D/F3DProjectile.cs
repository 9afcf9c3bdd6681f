using GameLogicEngine;
using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// A pooled shot that flies straight ahead until it meets a collider on layerMask or passes its
    /// target ship, applies desc there, shows the impact and goes back to its pool.
    /// </summary>
    public class F3DProjectile : MonoBehaviour, IFastPoolItem
    {
        public float Speed = 150f;
        public float Lifetime = 2f;
        // A shot passing this close to its target ship's centre hits it even without a collider.
        public float HitRadius = 3f;

        public LayerMask layerMask;
        public AttackDescriptor desc;
        public Transform impact_prefab;

        private float age;
        private FastPool itsPool;

        public void SetOffset(float offset)
        {
            // The shot starts this far ahead of the muzzle along its flight line.
            transform.position += transform.forward * offset;
        }

        private void Update()
        {
            float step = Speed * Time.deltaTime;
            Vector3 pos = transform.position;
            Vector3 dir = transform.forward;
            age += Time.deltaTime;

            RaycastHit hit;
            if (step > 0f && Physics.Raycast(new Ray(pos, dir), out hit, step, layerMask.value))
            {
                ApplyHit(hit.collider, desc, hit.point);
                Impact(hit.point, dir);
                return;
            }

            Vector3 target_point;
            if (desc != null && PassesShip(desc.TargetRoot, pos, dir, step, HitRadius, out target_point))
            {
                ApplyHit(desc.TargetRoot, desc, target_point);
                Impact(target_point, dir);
                return;
            }

            transform.position = pos + dir * step;

            if (age >= Lifetime)
            {
                Despawn();
            }
        }

        private void Impact(Vector3 point, Vector3 dir)
        {
            SpawnImpact(impact_prefab, point, Quaternion.LookRotation(-dir));
            Despawn();
        }

        private void Despawn()
        {
            itsPool.FastDestroy(gameObject);
        }

        /// <summary>
        /// True when the segment from pos along dir for step units comes within radius of the ship's
        /// centre; point is then the ship's centre.
        /// </summary>
        public static bool PassesShip(ShipRoot ship, Vector3 pos, Vector3 dir, float step, float radius, out Vector3 point)
        {
            point = Vector3.zero;
            if (ship == null || !ship.gameObject.activeInHierarchy)
            {
                return false;
            }

            point = ship.transform.position;
            float along = Mathf.Clamp(Vector3.Dot(point - pos, dir), 0f, step);
            return (pos + dir * along - point).sqrMagnitude <= radius * radius;
        }

        /// <summary>
        /// Applies desc through the DamageApplyer of the collider, or of the ship it belongs to.
        /// </summary>
        public static void ApplyHit(Collider collider, AttackDescriptor desc, Vector3 point)
        {
            DamageApplyer applyer = collider.gameObject.GetComponent<DamageApplyer>();
            if (!applyer)
            {
                ShipRoot root = collider.GetComponentInParent<ShipRoot>();
                if (root)
                {
                    root.InitRoot();
                    applyer = root.DamageController;
                }
            }
            ApplyHit(applyer, desc, point);
        }

        public static void ApplyHit(ShipRoot ship, AttackDescriptor desc, Vector3 point)
        {
            if (ship)
            {
                ship.InitRoot();
                ApplyHit(ship.DamageController, desc, point);
            }
        }

        public static void ApplyHit(DamageApplyer applyer, AttackDescriptor desc, Vector3 point)
        {
            // A ship in warp has its DamageApplyer switched off and takes no hits.
            if (applyer && applyer.enabled && desc != null)
            {
                applyer.ApplyDamage(desc, point);
            }
        }

        public static void SpawnImpact(Transform prefab, Vector3 point, Quaternion rotation)
        {
            if (prefab)
            {
                FastPoolManager.GetPool(prefab).FastInstantiate(point, rotation, SceneRoot.Instance.Effects);
            }
        }

        public void OnFastInstantiate(FastPool pool)
        {
            itsPool = pool;
            age = 0f;
            // The shooter sets these right after the spawn; a reused shot must not keep the old ones.
            desc = null;
        }

        public void OnFastDestroy()
        {
            desc = null;
        }
    }
}
