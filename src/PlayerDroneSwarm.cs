using GameLogicEngine;
using UnityEngine;

/// <summary>
/// Repair drones that follow target and heal target_actor by HPS every HealsDelay seconds until
/// Lifetime ends (5 s at 0.5 s gives 10 heals): through its DamageApplyer.DoHeal when the drones came
/// from the ability (desc set), else straight to its HP. They leave early when the ship goes away.
/// </summary>
public class PlayerDroneSwarm : MonoBehaviour, IFastPoolItem
{
    public float HealsDelay;
    public double HPS;
    public float Lifetime;
    public Transform target;
    public IBattleActor target_actor;
    public AttackDescriptor desc;

    private float age;
    private int heals;
    private FastPool itsPool;

    void Update()
    {
        if (!target || !target.gameObject.activeInHierarchy)
        {
            Despawn();
            return;
        }

        transform.position = target.position;
        age += Time.deltaTime;

        while (HealsDelay > 0f && (heals + 1) * HealsDelay <= Mathf.Min(age, Lifetime) + 0.0001f)
        {
            heals++;
            Heal();
        }

        if (age >= Lifetime)
        {
            Despawn();
        }
    }

    void Heal()
    {
        if (target_actor == null)
        {
            return;
        }

        if (desc != null)
        {
            AttackDescriptor heal = desc.Clone();
            heal.Damage = HPS;
            heal.Target = target_actor;
            heal.TargetRoot = target_actor.GetShipRoot();
            target_actor.GetShipRoot().DamageController.DoHeal(heal);
        }
        else
        {
            target_actor.AddHP(HPS);
        }
    }

    void Despawn()
    {
        itsPool.FastDestroy(gameObject);
    }

    public void OnFastInstantiate(FastPool pool)
    {
        itsPool = pool;
        age = 0f;
        heals = 0;
        // The launcher fills these right after the spawn.
        target = null;
        target_actor = null;
        desc = null;
    }

    public void OnFastDestroy()
    {
        target = null;
        target_actor = null;
        desc = null;
    }
}
