using GameLogicEngine;
using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// A pooled beam held from its Socket onto one target offset of desc.TargetRoot; DamageDelay
    /// seconds after the shot it applies desc once, to the first collider on layerMask along the beam
    /// or else to the target ship. BeamsDespawn on the same prefab returns it to the pool.
    /// </summary>
    public class F3DBeam : MonoBehaviour, IFastPoolItem
    {
        // Stretched along its local z to the beam length; optional.
        public Transform Visual;
        public Transform ImpactPrefab;

        public LayerMask layerMask;
        public AttackDescriptor desc;
        public int RandomID;
        public float DamageDelay;
        public Transform Socket;

        private float age;
        private bool damageDone;

        private void Update()
        {
            age += Time.deltaTime;

            if (Socket)
            {
                transform.position = Socket.position;
            }

            if (desc == null || desc.TargetRoot == null)
            {
                return;
            }

            Vector3 target = desc.TargetRoot.GetTargetOffset(RandomID).transform.position;
            Vector3 ray = target - transform.position;
            if (ray.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(ray);
            }
            SetLength(ray.magnitude);

            if (!damageDone && age >= DamageDelay)
            {
                damageDone = true;
                RaycastHit hit;
                if (Physics.Raycast(new Ray(transform.position, ray.normalized), out hit, ray.magnitude + 1f, layerMask.value))
                {
                    F3DProjectile.ApplyHit(hit.collider, desc, hit.point);
                    F3DProjectile.SpawnImpact(ImpactPrefab, hit.point, Quaternion.LookRotation(-ray));
                }
                else if (desc.TargetRoot.gameObject.activeInHierarchy)
                {
                    F3DProjectile.ApplyHit(desc.TargetRoot, desc, target);
                    F3DProjectile.SpawnImpact(ImpactPrefab, target, Quaternion.LookRotation(-ray));
                }
            }
        }

        protected void SetLength(float length)
        {
            if (Visual)
            {
                Vector3 scale = Visual.localScale;
                scale.z = length;
                Visual.localScale = scale;
            }
        }

        public void OnFastInstantiate(FastPool pool)
        {
            age = 0f;
            damageDone = false;
            // The shooter sets desc and Socket right after the spawn.
            desc = null;
            Socket = null;
        }

        public void OnFastDestroy()
        {
            desc = null;
            Socket = null;
        }
    }
}
