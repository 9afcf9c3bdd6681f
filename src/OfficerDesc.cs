/*
 * Officer asset: id, localized job, icon, upgrade prices, bonus list and a default level.
 */
using UnityEngine;

[CreateAssetMenu (menuName = "Game/Configs/OfficerDesc")]
public class OfficerDesc : ScriptableObject
{
    public int ID;

    public I2.Loc.LocalizedString OfficerJob;
    public Sprite Icon;

    public int[] UpgradePrices;

    public ItemBonusDesc[] OfficerBonuses;

    public int DefaultLevel;
}
