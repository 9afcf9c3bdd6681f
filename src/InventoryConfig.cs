/*
 * Item and bonus catalogue asset that answers id lookups through two dictionaries built on first
 * use. Weapons, shields and generators share one item dictionary, and bonuses go into another.
 * Either getter fills both dictionaries when its own is still null.
 */
using UnityEngine;
using Newtonsoft.Json;

public class InventoryConfig : ScriptableObject
{
    public InventoryItemConfig[] Weapons;
    public InventoryItemConfig[] Shields;
    public InventoryItemConfig[] Generators;

    public ItemBonusDesc[] Bonuses;


    ResourceManagers.ResourceDictionary<InventoryItemConfig> inventory_items_cache;
    ResourceManagers.ResourceDictionary<ItemBonusDesc> bonus_cache;

    /// <summary>
    /// Builds both dictionaries from the arrays at once. Later lookups use them as built, so
    /// changes to the arrays after the first lookup are not seen.
    /// </summary>
    private void WarmCache()
    {
        bonus_cache = new ResourceManagers.ResourceDictionary<ItemBonusDesc>();

        foreach (ItemBonusDesc desc in Bonuses)
        {
            bonus_cache.Add(desc);
        }

        inventory_items_cache = new ResourceManagers.ResourceDictionary<InventoryItemConfig>();

        // All three categories share one dictionary, so a lookup needs only the id and not the
        // category.
        foreach (InventoryItemConfig desc in Weapons)
        {
            inventory_items_cache.Add(desc);
        }

        foreach (InventoryItemConfig desc in Shields)
        {
            inventory_items_cache.Add(desc);
        }

        foreach (InventoryItemConfig desc in Generators)
        {
            inventory_items_cache.Add(desc);
        }
    }

    public InventoryItemConfig GetInventoryItemConfig(string id)
    {
        if (inventory_items_cache == null)
        {
            WarmCache();
        }

        return inventory_items_cache.Get(id);
    }

    public ItemBonusDesc GetBonusConfig(string id)
    {
        if (bonus_cache == null)
        {
            WarmCache();
        }
        return bonus_cache.Get(id);
    }
}
