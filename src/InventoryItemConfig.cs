/*
 * Inventory item asset: localized name, item type, icon, opening level, rarity, one unique bonus
 * and several common bonuses, main and secondary gun settings for each weapon kind, and shield
 * visuals. The small serializable classes hold the per-kind settings. The bridge stores only an
 * item id for JSON, because its cached asset and value property are ignored. It converts
 * implicitly to the asset by looking the id up in the game config's inventory catalogue.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

[Serializable]
public class ProjectilesWeaponConfig
{
    public Transform ProjectilePrefab;
    public Transform MuzzlePrefab;
    public Transform ImpactPrefab;
    public float RateOfFire;
    public int QueueSize;
    public float QueueDelay;
}
[Serializable]
public class BeamWeaponConfig
{
    public Transform BeamPrefab;
}
[Serializable]
public class MissileWeaponConfig
{
    public Transform MissilePrefab;

    public int VolleyCount;
    public float TimeBetweenMissiles;
    public float TargetingDelay;
}

[Serializable]
public class ShieldConfig
{
    public Color ShieldInnerColor;
    public Color ShieldOuterColor;
    public Vector2 TextureTiling;
    public float FieldTexturePanSpeed;
    public Texture2D ShieldTexture;
    public float StaticShield;
}



[CreateAssetMenu(menuName = "Game/Configs/InventoryItem")]
public class InventoryItemConfig : ScriptableObject
{
    public enum WeaponTypes
    {
        Projectiles,
        Beams,
        Missiles
    }

    public I2.Loc.LocalizedString Name; 

    public GameLogicEngine.InventoryItem.ItemTypes Type;

    public Sprite ItemIcon;

    public UInt64 OpenLevel;
    public int RareLevel;

    public ItemBonusDesc UniqueBonus;
    public ItemBonusDesc[] CommonBonuses;

    public WeaponTypes MainGunType;
    public WeaponTypes SecondaryGunType;

    public ProjectilesWeaponConfig MainProjectileDesc;
    public ProjectilesWeaponConfig SecondaryProjectileDesc;

    public BeamWeaponConfig MainBeamDesc;
    public BeamWeaponConfig SecondaryBeamDesc;

    public MissileWeaponConfig MainMissileConfig;
    public MissileWeaponConfig SecondaryMissileConfig;

    public ShieldConfig ShieldDesc;

    /// <summary>
    /// Goes through InventoryConfig's lazily built item dictionary, which holds weapons, shields
    /// and generators alike.
    /// </summary>
    public static InventoryItemConfig Create(string id)
    {
        return GameConfig.Instance.InventoryItemsConfig.GetInventoryItemConfig(id);
    }
}

[Serializable]
public class InventoryItemConfigBridge
{
    [JsonIgnore]
    private InventoryItemConfig cache;
    public string ID;
    public InventoryItemConfigBridge(string id)
    {
        ID = id;
        cache = InventoryItemConfig.Create(id);
    }
    [JsonIgnore]
    public InventoryItemConfig value
    {
        // Returning the bridge itself works because the implicit operator below converts it to the
        // asset.
        get { return this; }
    }
    public static implicit operator InventoryItemConfig(InventoryItemConfigBridge i)
    {
        // The cache counts as empty when it is null or a destroyed Unity object, so a missing
        // asset is looked up again by ID at each conversion until one is found.
        return i.cache ? i.cache : (i.cache = InventoryItemConfig.Create(i.ID));
    }
}
