/*
 * Store offer asset. It holds whether the offer is a real purchase and its purchase id, the price
 * type and amount, and the kind of item sold with its icon, icon tint and localized description,
 * plus an item value. ItemTypes lists every kind of item a store entry can sell.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Configs/StoreItemDesc")]
public class StoreItemDesc : ScriptableObject
{
    public enum ItemTypes
    {
        Money,
        HardCurrency,
        ResearchPoints,
        XP,
        ShipBlueprints,
        OfficerMedals,
        ConsumableBossTicket,
        ConsumableOvercharge,
        ConsumableRessurection,
        InventoryItemWeapon,
        InventoryItemShield,
        InventoryItemGenerator,
        StarterKit,
        ActorBonus,
        ItemUpgrade
    }

    [Header("Purchase information")]
    public bool isRealPurchaseble;
    public string PurchaseID;

    [Header("Store item descruption")]
    public CurrencyDesc.PriceType PriceType;
    public double Price;
    public ItemTypes ItemTypeToSell;
    public Sprite ItemIconToSell;
    public Color ItemIconColor;
    public I2.Loc.LocalizedString ItemDesc;
    public double ItemValue;

}
