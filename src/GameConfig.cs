/*
 * Holds the game's configuration assets, assigned on a scene object and reached through a lazily
 * found singleton. Lookup methods scan the arrays in order and return the first match, or null
 * when nothing matches. Bonus lookups build a cache on their first call from inventory bonuses and
 * officer bonuses, so both must be filled in before that call.
 */
using Cinemachine;
using System;
using UnityEngine;
using GameLogicEngine;
using ResourceManagers;

public class GameConfig : MonoBehaviour
{
    private static GameConfig _instance;
    public static GameConfig Instance
    {
        get
        {
            // Searches the scene whenever the cached reference is null, so if no GameConfig exists
            // every access searches again and returns null.
            if (_instance == null)
                _instance = GameObject.FindObjectOfType<GameConfig>();
            return _instance;
        }
    }

    public WorldEconomicConfig EconomicConfig;

    public InventoryConfig InventoryItemsConfig;

    public PlayerLevelUpConfig LevelUpsConfig;

    public InventoryItemTypeDescription[] InventoryItemTypes;

    public AbilityDesc[] Abilities;

    public CurrencyDesc[] CurrencyDescs;

    public OfficerDesc[] Officers;

    public EscortShipDesc[] EscortShips;

    public StoreItemDesc[] RaidPanelStore;

    public ResearchBonusesConfig ResearchBonuses;

    public BossTokenMultipliers BossMultipliers;

    /// <summary>
    /// Filled once by GetBonusConfig, so later changes to Bonuses or Officers do not show up in it.
    /// </summary>
    private ResourceDictionary<ItemBonusDesc> BonusesCache;

    public EventObject LocalizationChangeEvent;

    public CinemachineVirtualCamera BossAgonyCam;

    #region api

    public AbilityDesc GetAbilityDesc(string id)
    {
        AbilityDesc abilityDesc = null;
        // Compares against the asset name, not the numeric ID that the overload below uses.
        foreach (AbilityDesc desc in Abilities)
        {
            if (desc.name == id)
            {
                abilityDesc = desc;
                break;
            }
        }
        return abilityDesc;
    }

    public AbilityDesc GetAbilityDesc(int id)
    {
        AbilityDesc abilityDesc = null;
        foreach (AbilityDesc desc in Abilities)
        {
            if (desc.ID == id)
            {
                abilityDesc = desc;
                break;
            }
        }
        return abilityDesc;
    }

    public CurrencyDesc GetCurrencyDesc(CurrencyDesc.PriceType type)
    {
        foreach (CurrencyDesc desc in CurrencyDescs)
        {
            if (desc.Type == type)
            {
                return desc;
            }
        }
        return null;
    }

    public OfficerDesc GetOfficerDesc(int id)
    {
        foreach (OfficerDesc desc in Officers)
        {
            if(desc.ID == id)
            {
                return desc;
            }
        }
        return null;
    }

    public EscortShipDesc GetEscortShipDesc(string id)
    {
        foreach (EscortShipDesc desc in EscortShips)
        {
            if (desc.name == id)
            {
                return desc;
            }
        }
        return null;
    }

    public StoreItemDesc GetRaidPanelStoreItems(ActorBonuses.BonusTypes type)
    {
        // Uses the enum's numeric value as the index, so entries must follow BonusTypes order; a
        // type with value 2 reads the third element, and a value past the end throws.
        return RaidPanelStore[(int)type];
    }

    public ItemBonusDesc GetBonusConfig(string id)
    {
        if(BonusesCache == null)
        {
            BonusesCache = new ResourceDictionary<ItemBonusDesc>();
            // Inventory bonuses go in first, then every officer's bonuses.
            foreach (ItemBonusDesc desc in InventoryItemsConfig.Bonuses)
            {
                BonusesCache.Add(desc);
            }
            foreach (OfficerDesc officer in Officers)
            {
                foreach (ItemBonusDesc bonus in officer.OfficerBonuses)
                {
                    BonusesCache.Add(bonus);
                }
            }
        }

        return BonusesCache.Get(id);
    }
    #endregion
}
