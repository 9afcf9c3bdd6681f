using GameLogicEngine;
using UnityEngine;

/// <summary>
/// Sends an enemy ship back to its pool when its actor leaves: on Died with an explosion, a wreck of
/// LootType and debris (a boss leaves only its agony model, shown by DamageApplyer), on Despawn
/// quietly. The ship's HP bar (HPBarsController) is shown from Init until then. PlayerDespawn is
/// the player's counterpart.
/// </summary>
public class EnemyDespawn : MonoBehaviour, IFastPoolItem
{
    public Wreck.Types LootType = Wreck.Types.Empty;

    public Transform[] ExplosionPrefab;
    public AudioClipDesriptor ExplosionSFX;
    public int DebrisCount = 0;
    public float DebrisForce = 30f;
    public float DebrisRadius = 20f;

    private Enemy enemy;
    private FastPool itsPool;

    void Init(GLEDescriptor desc)
    {
        Unsubscribe();
        enemy = desc.gle_object as Enemy;
        if (enemy != null)
        {
            enemy.dispatcher.AddListener(EnemyEventsHandler);
            HPBarsController.Instance.AddActor(enemy);
        }
    }

    void EnemyEventsHandler(int event_type)
    {
        switch ((Enemy.EventTypes)event_type)
        {
            case Enemy.EventTypes.Died:
                if (!enemy.isBoss)
                {
                    Blow();
                    DropWreck();
                    DropDebris();
                }
                ReturnToPool();
                break;

            case Enemy.EventTypes.Despawn:
                ReturnToPool();
                break;
        }
    }

    void Blow()
    {
        if (ExplosionPrefab != null && ExplosionPrefab.Length > 0)
        {
            ExplosionsManager.Instance.SpawnExplosion(ExplosionPrefab[Random.Range(0, ExplosionPrefab.Length)], transform.position, Quaternion.identity);
        }
        if (ExplosionSFX != null)
        {
            ExplosionSFX.SetupAndPlayClip(transform.position);
        }
    }

    void DropWreck()
    {
        // No wreck is left when every wreck is out.
        Wreck wreck = BakedDebrisManager.Instance.SpawnWreck();
        if (wreck != null)
        {
            wreck.transform.position = transform.position;
            wreck.Init(LootType);
        }
    }

    void DropDebris()
    {
        if (DebrisCount <= 0)
        {
            return;
        }
        for (int i = 0; i < DebrisCount; i++)
        {
            Debris debris = BakedDebrisManager.Instance.SpawnDebris();
            if (debris != null)
            {
                debris.transform.position = transform.position + Random.insideUnitSphere * 2f;
            }
        }
        Debris.Explosion(DebrisForce, transform.position, DebrisRadius);
    }

    void ReturnToPool()
    {
        HPBarsController.Instance.DelActor(enemy);
        itsPool.FastDestroy(gameObject);
    }

    void Unsubscribe()
    {
        if (enemy != null)
        {
            enemy.dispatcher.RemoveListener(EnemyEventsHandler);
        }
        enemy = null;
    }

    public void OnFastInstantiate(FastPool pool)
    {
        itsPool = pool;
    }

    public void OnFastDestroy()
    {
        // A pooled ship must not hear the next owner of its old actor.
        Unsubscribe();
    }
}
