using System.Collections.Generic;
using System;

using GameLogicEngine;

/// <summary>
/// Stored form of one item bonus, saved inside InventoryItemSaveDesc.Bonuses.
/// </summary>
[Serializable]
public class ItemBonusSaveDesc
{
    public ItemBonus.BonusTarget type;				///< type of boosted parameter
    public ItemBonus.BonusCondition condition;       ///< condition, by which bonus will be added/subtracted
    public int BonusSize;			        ///< size of bonus	
    public string BonusDescID;                      ///< bonus description (for showing in tip)
}

/// <summary>
/// Stored form of one inventory item, with its bonuses saved alongside.
/// </summary>
[Serializable]
public class InventoryItemSaveDesc
{
    public InventoryItem.ItemTypes Type;	///< weapon type
    public ulong Level;			///< weapon level
    public InventoryItem.States State;			///< weapon state

    public string ItemDescID;

    public List<ItemBonusSaveDesc> Bonuses = new List<ItemBonusSaveDesc>();
}
