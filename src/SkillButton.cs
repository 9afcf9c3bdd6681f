using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

/// <summary>
/// Battle button of one ability slot (SlotID indexes Player.Abilities): shows the slot's ability
/// and cooldown, and on a tap activates the slot and runs its ability on the player's ship.
/// </summary>
public class SkillButton : MonoBehaviour
{
    public int SlotID;
    public Button button;
    public Image AbilityIcon;
    public Image CooldownImage;
    public TMPro.TextMeshProUGUI CooldownText;

    private AbilityDescBridge ShownAbility;

    void Update()
    {
        AbilitySlot slot = Engine.Instance.Player.Abilities[SlotID];

        // A new ability in the slot (from the skills panel) is shown at once.
        if (slot.WorkAbility != ShownAbility)
        {
            Init();
        }

        button.interactable = slot.isReady();
        CooldownImage.fillAmount = slot.GetPersentOfCooldown();
        CooldownText.enabled = slot.CurrentState == AbilitySlot.AbilityStates.Cooldown;
        CooldownText.text = System.Math.Ceiling(slot.TimeToReady()).ToString();
    }

    public void Init()
    {
        ShownAbility = Engine.Instance.Player.Abilities[SlotID].WorkAbility;
        AbilityIcon.enabled = ShownAbility != null;
        if (ShownAbility != null)
        {
            AbilityIcon.sprite = ShownAbility.value.Icon;
        }
    }

    public void OnClick()
    {
        if (!Engine.Instance.ActivateSkill(SlotID))
        {
            return;
        }

        // The ability hits with the slot's skill damage, aimed at the main target if there is one.
        PlayerActor player = Engine.Instance.Player;
        AttackDescriptor desc = new AttackDescriptor();
        desc.Type = AttackDescriptor.AttackType.Skill;
        desc.ability = player.Abilities[SlotID];
        desc.Attacker = player;
        desc.AttackerRoot = player.Root;
        desc.Damage = Engine.Instance.GetSkillDamage(SlotID);
        desc.Target = GetMainTarget();
        desc.TargetRoot = desc.Target != null ? desc.Target.GetShipRoot() : null;
        player.Root.abilities.InitAbility(SlotID, desc.ability, desc);
    }

    Enemy GetMainTarget()
    {
        WorldLevel level = Engine.Instance.world.GetCurrentLevel();
        foreach (Enemy enemy in level.Enemies)
        {
            if (enemy.isAlive() && enemy.isMainTarget)
            {
                return enemy;
            }
        }

        if (level.Boss != null && level.Boss.isAlive() && level.Boss.isMainTarget)
        {
            return level.Boss;
        }

        return null;
    }
}
