/*
 * Holds the player's items in three per-type lists, indexed by the ItemTypes value (Weapon 0,
 * Armor 1, Ability 2), and tracks one active item per type. Items enter through AddItem and are
 * activated, sold, upgraded or removed only after checks on list membership and state. Each change
 * is announced through dispatcher using EventTypes. The constructor and Prestige both run
 * InitialSetup, which equips the first configured weapon, shield and generator at level 1. Save
 * flattens every list into the save descriptor. Load removes everything, re-adds the saved items
 * (which restores the active ones) and sorts each list with InventoryItem.CompareTo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogicEngine
{
    public class Inventory : GLEBase
    {
        /// <summary>
        /// Raised through dispatcher as int values; a single activation raises both the
        /// type-specific change and ActiveItemChange.
        /// </summary>
        public enum EventTypes
        {
            AddItem,
            RemoveItem,
            ActiveWeaponChange,
            ActiveArmorChange,
            ActiveAbilityChange,
            ActiveItemChange,
            ActiveItemUpdated,
        }

        /// <summary>
        /// Active slot per type. SetActive changes the old value's state before swapping, so a slot
        /// must be non-null before SetActive runs for its type, which InitialSetup ensures.
        /// </summary>
        InventoryItem WeaponActive = null;
        InventoryItem ArmorActive = null;
        InventoryItem AbilityActive = null;

        /// <summary>
        /// The index is (int)ItemTypes. The constructor creates exactly three sublists, so only
        /// Weapon, Armor and Ability have storage.
        /// </summary>
        List<List<InventoryItem>> inventory = new List<List<InventoryItem>>();
        StatisticsHandler StatsHandler = null;

        InventoryConfig inventory_config = null;

        /// <summary>
        /// These public setters replace the slot directly, with no state change or event, unlike
        /// SetActive.
        /// </summary>
        public InventoryItem Weapon
        {
            get { return WeaponActive; }
            set { WeaponActive = value; }
        }

        public InventoryItem Armor
        {
            get { return ArmorActive; }
            set { ArmorActive = value; }
        }

        public InventoryItem Ability
        {
            get { return AbilityActive; }
            set { AbilityActive = value; }
        }

        /// <summary>
        /// The config must be stored before InitialSetup reads it, and the three lists must exist
        /// before AddItem indexes them.
        /// </summary>
        public Inventory(StatisticsHandler stats_handler, InventoryConfig InvConf)
        {
            inventory_config = InvConf;
            StatsHandler = stats_handler;
            inventory.Add(new List<InventoryItem>());
            inventory.Add(new List<InventoryItem>());
            inventory.Add(new List<InventoryItem>());

            // Default Setup
            InitialSetup();
        }

		/// <summary>
		/// Each item is added in the default Undiscovered state and then activated without force.
		/// Because the slot already points to the new item, SetActive first demotes that same item
		/// to Discovered and returns it as swapped, then marks it Active, which registers its
		/// bonuses.
		/// </summary>
		void InitialSetup()
		{
            Weapon = AddItem(inventory_config.Weapons[0], 1);
            SetActive(Weapon, false);
            Armor = AddItem(inventory_config.Shields[0], 1);
            SetActive(Armor, false);
            Ability = AddItem(inventory_config.Generators[0], 1);
            SetActive(Ability, false);
        }

        /// <summary>
        /// Returns the active item of the given type, or null for any other type.
        /// </summary>
        public InventoryItem GetItem(InventoryItem.ItemTypes type)
        {
            switch(type)
            {
                case InventoryItem.ItemTypes.Weapon: return Weapon;
                case InventoryItem.ItemTypes.Armor: return Armor;
                case InventoryItem.ItemTypes.Ability: return Ability;
            }

            return null;
        }

        /// <summary>
        /// Resets the inventory: every item loses its bonuses and is removed, the defaults are
        /// recreated, and their level is derived from the current world level.
        /// </summary>
        public void Prestige()
        {
            // Items are copied out first because RemoveItem edits these same lists, and changing a
            // list while enumerating it throws InvalidOperationException.
            List<InventoryItem> items = new List<InventoryItem>();
            foreach (List<InventoryItem> type_inventory in inventory)
            {
                foreach (InventoryItem item in type_inventory)
                {
                    items.Add(item);
                }
            }

            foreach(InventoryItem item in items)
            {
                // Bonuses are dropped before removal because DropBonuses only unregisters them
                // while the item is still Active.
                item.DropBonuses();
                RemoveItem(item);
            }

            // Until InitialSetup reassigns them, the active fields still reference the removed
            // items.
            InitialSetup();

            Weapon.Prestige();
            Armor.Prestige();
            Ability.Prestige();
        }

        /// <summary>
        /// Activates an item only if it is in its type's list and is either not yet Active or
        /// force_set is true. Returns the previously active item, or null when nothing changed. The
        /// old item is set to Discovered first, which unregisters its bonuses, and then the new one
        /// is set to Active, which registers its bonuses.
        /// </summary>
        public InventoryItem SetActive(InventoryItem item, bool force_set)
        {
            InventoryItem swaped = null;
            InventoryItem.ItemTypes type = item.Type;
            if (inventory[(int)type].Contains(item))
            {
                // force_set lets an item that already carries the Active state, as loaded from a
                // save, still be installed in its slot.
                if (item.State != InventoryItem.States.Active || force_set)
                {
                    switch (type)
                    {
                        case InventoryItem.ItemTypes.Ability:
                            AbilityActive.SetState(InventoryItem.States.Discovered);
                            swaped = AbilityActive;
                            AbilityActive = item;
                            dispatcher.Invoke((int)EventTypes.ActiveAbilityChange);
                            break;
                        case InventoryItem.ItemTypes.Armor:
                            ArmorActive.SetState(InventoryItem.States.Discovered);
                            swaped = ArmorActive;
                            ArmorActive = item;
                            dispatcher.Invoke((int)EventTypes.ActiveArmorChange);
                            break;
                        case InventoryItem.ItemTypes.Weapon:
                            WeaponActive.SetState(InventoryItem.States.Discovered);
                            swaped = WeaponActive;
                            WeaponActive = item;
                            dispatcher.Invoke((int)EventTypes.ActiveWeaponChange);
                            break;
                    }            
                    item.SetState(InventoryItem.States.Active);
                    dispatcher.Invoke((int)EventTypes.ActiveItemChange);

                    return swaped;
                }
            }

            return swaped;
        }

        /// <summary>
        /// Only Discovered items can be sold, so neither the active item nor an undiscovered one
        /// qualifies. The value returned is the item's current UpgradePrice, and 0 means nothing
        /// was sold.
        /// </summary>
        public double SellItem(InventoryItem item)
        {
            InventoryItem.ItemTypes type = item.Type;
            if (inventory[(int)type].Contains(item) && item.State == InventoryItem.States.Discovered)
            {
				double item_price = item.Sell();
                RemoveItem(item);
                return item_price; 
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only the active item of a type is upgraded. Its level rises by one, its price and
        /// strength are recalculated, and the upgrade counter in statistics grows by 1.
        /// </summary>
        public bool UpgradeItem(InventoryItem item)
        {
            InventoryItem.ItemTypes type = item.Type;
            if (inventory[(int)type].Contains(item) && item.State == InventoryItem.States.Active)
            {
                item.Upgrade();
                dispatcher.Invoke((int)EventTypes.ActiveItemUpdated);
                StatsHandler.AddStats(ActorStatistics.Items.InventoryItemsUpgraded, 1);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Used for items built from save data. An item already in the Active state is forced into
        /// its slot, which demotes whatever was there to Discovered.
        /// </summary>
        public InventoryItem AddItem(InventoryItem item)
        {
            inventory[(int)item.Type].Add(item);
            dispatcher.Invoke((int)EventTypes.AddItem);
            if (item.State == InventoryItem.States.Active)
            {
                SetActive(item, true);
            }
            return item;
        }

        /// <summary>
        /// Creates a new item from config at the given level. Its state stays at the default
        /// Undiscovered, and the active slot is not touched.
        /// </summary>
        public InventoryItem AddItem(InventoryItemConfig desc, ulong Level)
        {
			InventoryItem.ItemTypes type = desc.Type;
			InventoryItem ii = new InventoryItem(type, desc, Level);
            inventory[(int)desc.Type].Add(ii);
            dispatcher.Invoke((int)EventTypes.AddItem);
			return ii;
        }

        /// <summary>
        /// Removing an item that is not in the list does nothing and raises no event. The active
        /// slot fields are not cleared here.
        /// </summary>
        public void RemoveItem(InventoryItem item)
        {
            InventoryItem.ItemTypes type = item.Type;
            if (inventory[(int)type].Contains(item))
            {
                inventory[(int)type].Remove(item);
                item.Remove();
                dispatcher.Invoke((int)EventTypes.RemoveItem);
            }
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so changes made by callers change the
        /// inventory.
        /// </summary>
        public List<InventoryItem> GetItemsList(InventoryItem.ItemTypes Type)
        {
            return inventory[(int)Type];
        }

        /// <summary>
        /// True as soon as any item of the type is still Undiscovered; an empty list gives false.
        /// </summary>
        public bool isHaveUndiscoveredItems(InventoryItem.ItemTypes type)
        {
            foreach (InventoryItem item in inventory[(int)type])
            {
                if (item.State == InventoryItem.States.Undiscovered)
                {
                    return true;
                }
            }
            return false;
        }

        public bool isHaveUndiscoveredItems()
        {
            return 
                isHaveUndiscoveredItems(InventoryItem.ItemTypes.Ability) ||
                isHaveUndiscoveredItems(InventoryItem.ItemTypes.Armor) ||
                isHaveUndiscoveredItems(InventoryItem.ItemTypes.Weapon);
        }

        /// <summary>
        /// True if the money covers the next-level price of at least one active item.
        /// </summary>
        public bool isCanUpgrade(double money)
        {
            return
                isCanUpgrade(money, InventoryItem.ItemTypes.Weapon) ||
                isCanUpgrade(money, InventoryItem.ItemTypes.Armor) ||
                isCanUpgrade(money, InventoryItem.ItemTypes.Ability);
        }

        /// <summary>
        /// Compares against the active item's UpgradePrice, which Recalc sets to the price at its
        /// current level.
        /// </summary>
        public bool isCanUpgrade(double money, InventoryItem.ItemTypes type)
        {
            switch(type)
            {
                case InventoryItem.ItemTypes.Ability: return Ability.UpgradePrice <= money;
                case InventoryItem.ItemTypes.Weapon: return Weapon.UpgradePrice <= money;
                case InventoryItem.ItemTypes.Armor: return Armor.UpgradePrice <= money;
                default: break;
            }

            return false;
        } 

        /// <summary>
        /// Sums the prices of the next levels steps, starting from the highest-level item of the
        /// type; the active item wins ties. Example: a highest level of 10 and levels 3 gives
        /// CalcPrice(10) + CalcPrice(11) + CalcPrice(12), while levels 0 gives 0.
        /// </summary>
        public double CalcUpgradeCost(ulong levels, InventoryItem.ItemTypes type)
        {
            double result = 0;
            InventoryItem maxLvlItem = GetItem(type);

            foreach (InventoryItem item in inventory[(int)type])
            {
                if (item.Level > maxLvlItem.Level)
                {
                    maxLvlItem = item;
                }
            }
            
            // levels is a delta, not a new (absolute) level
			for (ulong i = 0; i < levels; ++i)
            {
                result += maxLvlItem.CalcPrice(maxLvlItem.Level + i);
            }

            return result;
        }

        /// <summary>
        /// Total cost of raising each of the three types by the same number of levels.
        /// </summary>
        public double CalcUpgradeCost(ulong levels)
        {
            double result = 0;
            result += CalcUpgradeCost(levels, InventoryItem.ItemTypes.Weapon);
            result += CalcUpgradeCost(levels, InventoryItem.ItemTypes.Armor);
            result += CalcUpgradeCost(levels, InventoryItem.ItemTypes.Ability);
            return result;
        }

        /// <summary>
        /// Highest level in the type's list, or 0 when the list is empty.
        /// </summary>
        public ulong GetMaxItemLevel(InventoryItem.ItemTypes type)
        {
            ulong max = 0;
            foreach (InventoryItem item in inventory[(int)type])
            {
                if (item.Level > max)
                {
                    max = item.Level;
                }
            }

            return max;
        }

        /// <summary>
        /// Appends every item of every list, in list order, to save.inventory; entries already in
        /// the save are kept.
        /// </summary>
        public void Save(ref SaveDesc save)
        {
            foreach (List<InventoryItem> type_inventory in inventory)
            {
                foreach (InventoryItem it in type_inventory)
                {
                    save.inventory.Add(it.ToSaveDesc());
                }
            }
        }

        /// <summary>
        /// Replaces the inventory with the saved items; Active items re-enter their slots through
        /// AddItem.
        /// </summary>
        public void Load(SaveDesc save)
        {
            // remove all current items
            List<InventoryItem> items = new List<InventoryItem>();
            foreach (List<InventoryItem> type_inventory in inventory)
            {
                foreach (InventoryItem item in type_inventory)
                {
                    items.Add(item);
                }
            }

            foreach (InventoryItem item in items)
            {
                // Each removal raises the inventory's RemoveItem event and the item's Removed
                // event. Unlike Prestige, bonuses are not dropped here.
                RemoveItem(item);
            }

            // load items from save
            foreach (InventoryItemSaveDesc desc in save.inventory)
            {
                InventoryItem item = new InventoryItem(desc);
                AddItem(item);
            }

            foreach (List<InventoryItem> type_inventory in inventory)
            {
                // Sort uses InventoryItem.CompareTo: the active item first, then Undiscovered
                // items, then higher RareLevel, then higher Level. For example, active A,
                // undiscovered U, discovered D1 (rare 2, level 5) and D2 (rare 2, level 7) sort as
                // A, U, D2, D1.
                type_inventory.Sort();
            }
        }

    }
}
