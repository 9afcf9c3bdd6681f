using GameLogicEngine;
using UnityEngine;

/// <summary>
/// The mega ray ability: for the ability's ActivationDuration a beam of Length and Width runs from
/// this object toward the main target (straight ahead without one), hitting every ship on
/// layerMask along it every HitInterval; the hits add up to the descriptor's damage.
/// </summary>
public class MegaBeamController : MonoBehaviour
{
    public GameObject BeamObject;
    public LayerMask layerMask;
    public float Length = 200f;
    public float Width = 5f;
    public float HitInterval = 0.25f;

    private AttackDescriptor work_desc;
    private float elapsed;
    private float interval;
    private int ticks;
    private int ticksDone;

    public void Fire(AbilitySlot ability, AttackDescriptor desc)
    {
        float duration = ability.WorkAbility.value.ActivationDuration;
        ticks = Mathf.Max(1, (int)(duration / HitInterval + 0.5f));
        interval = duration / ticks;
        ticksDone = 0;
        elapsed = 0f;
        work_desc = desc;
        if (BeamObject)
        {
            BeamObject.SetActive(true);
        }
    }

    void Update()
    {
        if (work_desc == null)
        {
            return;
        }

        if (work_desc.TargetRoot && work_desc.TargetRoot.gameObject.activeInHierarchy)
        {
            transform.LookAt(work_desc.TargetRoot.transform);
        }

        elapsed += Time.deltaTime;
        while (work_desc != null && ticksDone < ticks && elapsed >= interval * (ticksDone + 1))
        {
            ticksDone++;
            Tick(work_desc.Damage / ticks);
        }

        if (ticksDone >= ticks)
        {
            Stop();
        }
    }

    void Tick(double damage)
    {
        Vector3 origin = transform.position;
        Vector3 dir = transform.forward;
        Collider[] colliders = Physics.OverlapSphere(origin + dir * (Length * 0.5f), Length * 0.5f + Width, layerMask.value);
        foreach (Collider collider in colliders)
        {
            Vector3 v = collider.transform.position - origin;
            float along = Vector3.Dot(v, dir);
            if (along < 0f || along > Length || (v - dir * along).sqrMagnitude > Width * Width)
            {
                continue;
            }

            DamageApplyer applyer = collider.gameObject.GetComponent<DamageApplyer>();
            if (applyer && applyer.enabled && applyer.actor != null)
            {
                // Each hit gets its own clone, as the other area abilities do.
                AttackDescriptor hit = work_desc.Clone();
                hit.Damage = damage;
                hit.Target = applyer.actor;
                hit.TargetRoot = hit.Target.GetShipRoot();
                applyer.ApplyDamage(hit, collider.transform.position);
            }
        }
    }

    void Stop()
    {
        work_desc = null;
        if (BeamObject)
        {
            BeamObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (work_desc != null)
        {
            Stop();
        }
    }
}
