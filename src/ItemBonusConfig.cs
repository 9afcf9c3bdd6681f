/*
 * Asset pairing a bonus target and condition with an icon and a plain-text description.
 */
using UnityEngine;

[CreateAssetMenu (menuName = "Game/Configs/ItemBonusConfig")]
public class ItemBonusConfig : ScriptableObject
{
    public ItemBonus.BonusTarget Type;
    public ItemBonus.BonusCondition Condition;

    public Sprite BonusIcon;
    public string BonusDescription;
}
