using System.Collections.Generic;
using GameLogicEngine;
using UnityEngine;

/// <summary>
/// A mine of the boss's MineField. In a boss fight, a ship on TriggerMask coming within TriggerRadius
/// sets it off: the ship takes DamagePercent of its max HP from the boss and the mine explodes. An
/// ability blast only sets MustBeDestroyed, and the mine then explodes harmlessly.
/// </summary>
public class Mine : MonoBehaviour, IFastPoolItem
{
    public static List<Mine> SpawnedMines = new List<Mine>();

    public float TriggerRadius = 8f;
    public LayerMask TriggerMask;
    public float DamagePercent = 0.1f;
    public Transform ExplosionPrefab;

    [HideInInspector]
    public bool MustBeDestroyed;

    private FastPool itsPool;

    void Update()
    {
        if (MustBeDestroyed)
        {
            Explode();
            return;
        }

        if (Engine.Instance.CurrentState != Engine.JourneyStates.BossFight)
        {
            return;
        }

        Collider[] near = Physics.OverlapSphere(transform.position, TriggerRadius, TriggerMask.value);
        for (int i = 0; i < near.Length; i++)
        {
            DamageApplyer applyer = near[i].gameObject.GetComponent<DamageApplyer>();
            if (applyer && applyer.enabled && applyer.actor != null)
            {
                Enemy boss = Engine.Instance.world.GetCurrentLevel().Boss;
                AttackDescriptor desc = AttackDescriptor.itsPool.Spawn();
                desc.Attacker = boss;
                desc.AttackerRoot = boss.GetShipRoot();
                desc.Type = AttackDescriptor.AttackType.Debris;
                desc.Target = applyer.actor;
                desc.TargetRoot = applyer.actor.GetShipRoot();
                desc.Damage = System.Math.Floor(applyer.actor.GetMaxHP() * DamagePercent);
                applyer.ApplyDamage(desc, transform.position);
                Explode();
                return;
            }
        }
    }

    void Explode()
    {
        if (ExplosionPrefab)
        {
            ExplosionsManager.Instance.SpawnExplosion(ExplosionPrefab, transform.position, Quaternion.identity);
        }
        Remove();
    }

    /// <summary>
    /// Takes the mine off the field quietly.
    /// </summary>
    public void Remove()
    {
        SpawnedMines.Remove(this);
        itsPool.FastDestroy(gameObject);
    }

    public void OnFastInstantiate(FastPool pool)
    {
        itsPool = pool;
        MustBeDestroyed = false;
        SpawnedMines.Add(this);
    }

    public void OnFastDestroy()
    {
        SpawnedMines.Remove(this);
    }
}
