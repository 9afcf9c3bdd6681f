using GameLogicEngine;
using UnityEngine;

/// <summary>
/// The boss's ability cycle. Its slot (ability AbilityID, 100-105) starts in cooldown; once ready,
/// the boss behaviour closes in (isReady), and when the player is within ActivationDistance the
/// ability fires through the ship's AbilityController with the boss's AbilityDPS. With
/// SummonMinions set, each firing also calls a new minion group when none is left.
/// </summary>
public class BossAbilityController : MonoBehaviour, IFastPoolItem
{
    public int AbilityID = 100;
    public float ActivationDistance = 40f;
    public bool SummonMinions = true;

    private Enemy boss;
    private ShipRoot root;
    private AbilitySlot slot;

    void Init(GLEDescriptor desc)
    {
        boss = desc.gle_object as Enemy;
        root = GetComponent<ShipRoot>();
        slot = null;

        AbilityDesc ability = GameConfig.Instance.GetAbilityDesc(AbilityID);
        if (boss == null || ability == null)
        {
            Debug.LogError("BossAbilityController: no boss or no ability " + AbilityID + " on " + gameObject.name);
            return;
        }

        slot = new AbilitySlot(0, false);
        slot.SetDesc(ability);
        // The first use comes one cooldown after the boss appears.
        slot.SetState(AbilitySlot.AbilityStates.Cooldown);
    }

    public bool isReady()
    {
        return slot != null && slot.isReady();
    }

    void Update()
    {
        if (slot == null)
        {
            return;
        }

        slot.Update();

        if (!slot.isReady() || !boss.isAlive() || Engine.Instance.CurrentState != Engine.JourneyStates.BossFight ||
            root.GetState() != ShipRoot.ShipStates.Battle)
        {
            return;
        }

        ShipRoot player = Engine.Instance.Player.GetShipRoot();
        if (player == null || !player.gameObject.activeInHierarchy || player.GetState() != ShipRoot.ShipStates.Battle)
        {
            return;
        }

        if ((player.transform.position - transform.position).sqrMagnitude <= ActivationDistance * ActivationDistance)
        {
            Activate(player);
        }
    }

    void Activate(ShipRoot player)
    {
        slot.Activation();

        AttackDescriptor desc = AttackDescriptor.itsPool.Spawn();
        desc.Type = AttackDescriptor.AttackType.Skill;
        desc.ability = slot;
        desc.Attacker = boss;
        desc.AttackerRoot = root;
        desc.Target = Engine.Instance.Player;
        desc.TargetRoot = player;
        desc.Damage = slot.GetDamage(boss.AbilityDPS);

        if (root.abilities)
        {
            root.abilities.InitAbility(slot.SlotID, slot, desc);
        }

        if (SummonMinions && Engine.Instance.world.GetCurrentLevel().CalcAliveMinions() == 0)
        {
            Engine.Instance.BossSummonMinions();
        }
    }

    public void OnFastInstantiate(FastPool pool)
    {
    }

    public void OnFastDestroy()
    {
        slot = null;
        boss = null;
    }
}
