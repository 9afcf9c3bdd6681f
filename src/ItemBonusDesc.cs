/*
 * Bonus description asset with target, condition, icon, localized text, a uniqueness flag and the
 * size bounds BonusSizeMin1 and BonusSizeMax300. Its bridge serializes only the id and converts
 * implicitly to the asset via GameConfig's bonus lookup. It repeats that lookup while the cached
 * reference is null or destroyed.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

[CreateAssetMenu(menuName = "Game/Configs/ItemBonusDesc")]
public class ItemBonusDesc : ScriptableObject
{   
    public ItemBonus.BonusTarget Type;
    public ItemBonus.BonusCondition Condition;

    public Sprite BonusIcon;
    public I2.Loc.LocalizedString BonusDescription;

    public bool UniqueBonus;

    public float BonusSizeMin1;
    public float BonusSizeMax300;

    public static ItemBonusDesc Create(string id)
    {
        return GameConfig.Instance.GetBonusConfig(id);
    }
}
[Serializable]
public class ItemBonusDescBridge
{
    [JsonIgnore]
    private ItemBonusDesc cache;
    public string ID;
    public ItemBonusDescBridge(string id)
    {
        ID = id;
        cache = ItemBonusDesc.Create(id);
    }
    [JsonIgnore]
    public ItemBonusDesc value
    {
        get { return this; }
    }
    public static implicit operator ItemBonusDesc(ItemBonusDescBridge i)
    {
        return i.cache ? i.cache : ( i.cache = ItemBonusDesc.Create(i.ID));
    }
}
