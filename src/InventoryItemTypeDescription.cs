using System;
using UnityEngine;

/// <summary>
/// Texts and icons of one inventory item type, indexed by InventoryItem.ItemTypes.
/// </summary>
[Serializable]
public class InventoryItemTypeDescription
{
    public I2.Loc.LocalizedString LongDesc;
    public I2.Loc.LocalizedString ShortDesc;
    public Sprite TypeIcon;
    public Sprite StrenghtIcon;
}
