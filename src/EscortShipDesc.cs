/*
 * Escort ship asset: prefab, icons, bonus list, localized name and description, and a for-sale
 * flag.
 */
using UnityEngine;

[CreateAssetMenu (menuName = "Game/Configs/EscortShipDesc")]
public class EscortShipDesc : ScriptableObject 
{
    public Transform ShipPrefab;
    public Sprite ShipIcon;
    public Sprite ShipBlueprintIcon;
    public ItemBonusDesc[] Bonuses;
    public I2.Loc.LocalizedString Name;
    public I2.Loc.LocalizedString Description;

    public bool ForSale;
}
