using UnityEngine;
using GameLogicEngine;

/// <summary>
/// Skills panel: one SkillManagerButton per ability. Level-up prizes unlock abilities and upgrade
/// them here; neither is saved, so Load rebuilds both from the prizes of the levels reached.
/// </summary>
public class SkillManager : MonoBehaviour
{
    private static SkillManager _instance;
    public static SkillManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SkillManager>();
            }

            return _instance;
        }
    }

    public SkillManagerButton[] Buttons;

    void Start()
    {
        // The instance is kept before the panel hides, as FindObjectOfType skips inactive objects.
        if (_instance == null)
        {
            _instance = this;
        }

        gameObject.SetActive(false);
    }

    public AbilityDesc GetAbility(int id)
    {
        return GameConfig.Instance.GetAbilityDesc(id);
    }

    public void ActivateSkill(int id)
    {
        foreach (SkillManagerButton button in Buttons)
        {
            if (button.Ability.ID == id)
            {
                button.Activate();
            }
        }
    }

    public void UpgradeSkill(int id)
    {
        GetAbility(id).LevelUp();
        foreach (SkillManagerButton button in Buttons)
        {
            button.UpdateStars();
        }
    }

    public void Load(SaveDesc save)
    {
        PlayerLevelUpConfig config = GameConfig.Instance.LevelUpsConfig;

        // Prizes still queued as notifications are the latest ones; they apply when taken.
        int level = Engine.Instance.Player.GetPlayerLevel() - save.LevelUpNotifications.Count;
        for (int i = 2; i <= level; i++)
        {
            LevelUpReward reward = config.GetPrize(i);
            if (reward.type == LevelUpReward.PrizeType.Ability)
            {
                ActivateSkill(reward.prize);
            }
        }

        foreach (AbilityDesc ability in GameConfig.Instance.Abilities)
        {
            int upgrades = AbilitySlot.CalcLevel(ability, config);
            foreach (LevelUpReward reward in save.LevelUpNotifications)
            {
                if (reward.type == LevelUpReward.PrizeType.AbilityUpgrade && reward.prize == ability.ID)
                {
                    upgrades--;
                }
            }

            // The level lives on the shared asset, so only the missing upgrades are added.
            while (ability.GetLevel() - 1 < upgrades)
            {
                ability.LevelUp();
            }
        }

        foreach (SkillManagerButton button in Buttons)
        {
            button.UpdateStars();
        }
    }
}
