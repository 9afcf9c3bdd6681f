/*
 * Describes a single bonus: what it affects, when it triggers, its size and its config link. It
 * converts to and from a save descriptor.
 */
using System;
using UnityEngine;
using GameLogicEngine;

public class ItemBonus
{
    public enum BonusTarget
    {
        Damage,
        Health,
        RateOfFire,
        CriticalHitRate,
        CriticalHitDamage,
        Evasion,

        AbilityStrenght,
        AdditionalMoney,

        FakeBonus,
		ECM_Evasion,
        TimeRessurection,
        MultiMainGun
    }

    public enum BonusCondition
    {
        Always,

        AfterKill,
        AfterTakeDamage,
        AfterLowHealth,
        AfterUseAbility
    }

    /// <summary>
    /// condition is not set here, so it keeps its default value, Always.
    /// </summary>
    public ItemBonus(ItemBonusDesc d, int size)
    {
        type = d.Type;
        desc = new ItemBonusDescBridge(d.name);
        BonusSize = size;
    }

    public ItemBonus(ItemBonusSaveDesc d)
    {
        type = d.type;
        condition = d.condition;
        BonusSize = d.BonusSize;
        desc = new ItemBonusDescBridge(d.BonusDescID);
    }

    /// <summary>
    /// Writes the four fields that the save-descriptor constructor reads back.
    /// </summary>
    public ItemBonusSaveDesc ToSaveDesc()
    {
        ItemBonusSaveDesc d = new ItemBonusSaveDesc();
        d.BonusDescID = desc.ID;
        d.condition = condition;
        d.BonusSize = BonusSize;
        d.type = type;
        return d;
    }

    public BonusTarget type;
    public BonusCondition condition;
    public int BonusSize;
    public ItemBonusDescBridge desc;
}
