using System;
using System.Collections.Generic;
using GameLogicEngine;
using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// A pooled missile, bomb, torpedo or mine. It flies ahead, and after TargetingDelay turns toward
    /// target (none: straight on). On meeting a collider on layerMask, its target, or anything on
    /// layerMask within TriggerRadius, it applies attack_desc, or runs OnHitAction when there is no
    /// attack_desc, then explodes. At the end of Lifetime a bomb (no attack_desc) goes off where it
    /// is and a missile just explodes.
    /// </summary>
    public class F3DMissile : MonoBehaviour, IFastPoolItem
    {
        public static List<F3DMissile> SpawnedMissiles = new List<F3DMissile>();

        public float Speed = 60f;
        // How fast the heading closes on the target, as a fraction per second.
        public float TurnSpeed = 8f;
        public float Lifetime = 5f;
        public float HitRadius = 2f;
        // Proximity fuse; 0 turns it off (mines and bombs set it).
        public float TriggerRadius = 0f;
        public Transform ImpactPrefab;

        public Transform target;
        public LayerMask layerMask;
        public AttackDescriptor attack_desc;
        public float TargetingDelay;
        public Action OnHitAction;

        private float age;
        private bool flying;
        private FastPool itsPool;

        private void Update()
        {
            if (!flying)
            {
                return;
            }

            float dt = Time.deltaTime;
            age += dt;

            if (target && age >= TargetingDelay && target.gameObject.activeInHierarchy)
            {
                Vector3 to_target = target.position - transform.position;
                if (to_target.sqrMagnitude > 0f)
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(to_target),
                        Mathf.Clamp(TurnSpeed * dt, 0f, 1f));
                }
            }

            Vector3 pos = transform.position;
            Vector3 dir = transform.forward;
            float step = Speed * dt;

            RaycastHit hit;
            if (step > 0f && Physics.Raycast(new Ray(pos, dir), out hit, step, layerMask.value))
            {
                transform.position = hit.point;
                Hit(hit.collider);
                return;
            }

            if (target && target.gameObject.activeInHierarchy)
            {
                Vector3 tp = target.position;
                float along = Mathf.Clamp(Vector3.Dot(tp - pos, dir), 0f, step);
                if ((pos + dir * along - tp).sqrMagnitude <= HitRadius * HitRadius)
                {
                    transform.position = tp;
                    Hit(null);
                    return;
                }
            }

            transform.position = pos + dir * step;

            if (TriggerRadius > 0f)
            {
                Collider[] near = Physics.OverlapSphere(transform.position, TriggerRadius, layerMask.value);
                if (near.Length > 0)
                {
                    Hit(near[0]);
                    return;
                }
            }

            if (age >= Lifetime)
            {
                if (attack_desc == null)
                {
                    Hit(null);
                }
                else
                {
                    OnMissileDestroy();
                }
            }
        }

        private void Hit(Collider collider)
        {
            // Out of the live list first, so a splash it sets off does not destroy it a second time.
            flying = false;
            SpawnedMissiles.Remove(this);

            if (attack_desc != null)
            {
                if (collider)
                {
                    F3DProjectile.ApplyHit(collider, attack_desc, transform.position);
                }
                else if (target)
                {
                    ShipRoot root = attack_desc.TargetRoot ? attack_desc.TargetRoot : target.GetComponentInParent<ShipRoot>();
                    F3DProjectile.ApplyHit(root, attack_desc, transform.position);
                }
            }
            else if (OnHitAction != null)
            {
                OnHitAction();
            }

            Explode();
        }

        /// <summary>
        /// Explodes and leaves at once, dealing nothing (a blast caught it in flight).
        /// </summary>
        public void OnMissileDestroy()
        {
            if (!flying)
            {
                return;
            }
            flying = false;
            SpawnedMissiles.Remove(this);
            Explode();
        }

        private void Explode()
        {
            F3DProjectile.SpawnImpact(ImpactPrefab, transform.position, transform.rotation);
            itsPool.FastDestroy(gameObject);
        }

        public void OnFastInstantiate(FastPool pool)
        {
            itsPool = pool;
            age = 0f;
            flying = true;
            // The launcher sets these right after the spawn.
            target = null;
            attack_desc = null;
            OnHitAction = null;
            SpawnedMissiles.Add(this);
        }

        public void OnFastDestroy()
        {
            flying = false;
            SpawnedMissiles.Remove(this);
            target = null;
            attack_desc = null;
            OnHitAction = null;
        }
    }
}
