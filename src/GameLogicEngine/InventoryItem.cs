/*
 * Represents one item with a type, a level, a state and a list of bonuses. Strength and upgrade
 * price depend only on level and type, scaled by static per-type modifier tables that PostInit
 * fills on the first construction. Recalc stores these values with display strings and raises
 * Updated. SetState keeps BonusRegistry in step with the Active state, and CompareTo gives the
 * order Inventory uses after loading. Items are built from a config or from a save descriptor, and
 * ToSaveDesc writes the same fields back.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace GameLogicEngine
{
    [Serializable]
    public class InventoryItem : GLEBase, IComparable
    {
        /// <summary>
        /// Holds the same five level-derived values that the item stores on itself.
        /// </summary>
        public class LevelDesc
        {
            public ulong Level { get; set; }
            public double UpgradePrice { get; set; }
            public double Strenght { get; set; }
            public string UpgradePriceStr { get; set; }
            public string StrenghtStr { get; set; }
        }

        public enum EventTypes
        {
            Updated,
            Sold,
            Removed
        }

        /// <summary>
        /// _LAST_ENUM_ equals the number of real types and sets the size of the modifier tables.
        /// </summary>
        public enum ItemTypes
        {
            Weapon,
            Armor,
            Ability,
            Consumables,

            // Do not use this directly
            _LAST_ENUM_
        }

        public enum States
        {
            Undiscovered,
            Discovered,
            Active
        }

        public InventoryItem()
        {
        }

        /// <summary>
        /// PostInit must run before Recalc, which reads the modifier tables. State stays at its
        /// default, Undiscovered.
        /// </summary>
        public InventoryItem(ItemTypes type, InventoryItemConfig ItemDesc, ulong level)
        {
            Desc = new InventoryItemConfigBridge(ItemDesc.name);
            Type = type;
            PostInit();
            Level = level;
            Recalc();
        }

        /// <summary>
        /// Restores type, level, state and bonuses from a save. Bonuses are only listed here; they
        /// reach BonusRegistry when SetState(Active) later runs on the item.
        /// </summary>
        public InventoryItem(InventoryItemSaveDesc d)
        {
            Desc = new InventoryItemConfigBridge(d.ItemDescID);
            Type = d.Type;
            PostInit();
            Level = d.Level;
            State = d.State;

            foreach (ItemBonusSaveDesc bonus in d.Bonuses)
            {
                Bonuses.Add(new ItemBonus(bonus));
            }

            Recalc();
        }

        /// <summary>
        /// Excluded from Newtonsoft JSON serialization of the item; ToSaveDesc carries the state
        /// instead.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public States State;
        /// <summary>
        /// Shared by all items and filled only by PostInit, so the static CalcPrice and
        /// CalcStrenght need at least one instance to have been constructed first.
        /// </summary>
        private static double[] PriceModifiers;
        private static double[] StrenghtModifiers = null;

        public InventoryItemConfigBridge Desc;
        public List<ItemBonus> Bonuses = new List<ItemBonus>();

        public ItemTypes Type { get; set; }
        public ulong Level { get; set; }
        public double UpgradePrice { get; set; }
        public double Strenght { get; set; }
        public string UpgradePriceStr { get; set; }
        public string StrenghtStr { get; set; }

        private void PostInit()
        {
            if (PriceModifiers == null)
            {
                PriceModifiers = new double[(int)ItemTypes._LAST_ENUM_];
                PriceModifiers[(int)ItemTypes.Weapon] = 1.0f;
                PriceModifiers[(int)ItemTypes.Armor] = 1.2552858074;
                PriceModifiers[(int)ItemTypes.Ability] = 1.5135792849;
                PriceModifiers[(int)ItemTypes.Consumables] = 1.0f;
            }

            if (StrenghtModifiers == null)
            {
                StrenghtModifiers = new double[(int)ItemTypes._LAST_ENUM_];
                StrenghtModifiers[(int)ItemTypes.Weapon] = 0.07490433598796549;
                StrenghtModifiers[(int)ItemTypes.Armor] = 1.0f;
                StrenghtModifiers[(int)ItemTypes.Ability] = 0.08991441932027984;
                StrenghtModifiers[(int)ItemTypes.Consumables] = 1.0f;
            }
        }

        public void Upgrade()
        {
            Level++;
            Recalc();
        }

        public double CalcPrice(ulong level)
        {
            return CalcPrice(level, Type);
        }

        /// <summary>
        /// level is expected to be at least 1, because level - 1 is unsigned. Worked for a weapon
        /// (modifier 1): level 1 gives 0 + 4 + 0 = 4, and level 2 gives 1 + 4 + 1 = 6.
        /// </summary>
        public static double CalcPrice(ulong level, ItemTypes type)
        {
            double exponenta = 1.378; // Magic Formula
            double addition = 0.00769; // Magic Formula
            double init_damage = 1; // Initial item damage

            // Price formula, old one
            double price = Math.Floor(Math.Pow(level - 1, exponenta + addition * (level - 1)) + 4 + (level - 1) * init_damage);

            price *= PriceModifiers[(int) type];
            return SpecialRound(Math.Round(price), 3);
        }

        public double CalcStrenght(ulong level)
        {
            return CalcStrenght(level, Type);
        }

        /// <summary>
        /// For armor (modifier 1): level 1 gives 98 + 100 - 100 + 1 = 99. Level 2 gives 198 plus 2
        /// raised to about 2.003 (about 4.009), which floors to 202.
        /// </summary>
        public static double CalcStrenght(ulong level, ItemTypes type)
        {
            // Formula old one
        
            double exponenta = 2; // Magic Formula
            double addition = 0.00158; // Magic Formula

            double dmg = Math.Floor(98 + 100 * level - 100 + Math.Pow(level, exponenta + addition * level));

            dmg *= StrenghtModifiers[(int)type];
            return SpecialRound(Math.Round(dmg), 3);
        }

        public void LevelSetup(ulong level)
        {
            Level = level;
            Recalc();
        }

        /// <summary>
        /// Runs after every level change, so listeners on Updated see the new values.
        /// </summary>
        public void Recalc()
        {
            Strenght = CalcStrenght(Level);
            UpgradePrice = CalcPrice(Level);

            UpgradePriceStr = EngineUtilities.ConvertToString(UpgradePrice);
            StrenghtStr = EngineUtilities.ConvertToString(Strenght);

            dispatcher.Invoke((int)EventTypes.Updated);
        }


        /// <summary>
        /// Keeps the first nums digits of the whole-number text and zeroes the rest. With nums 3,
        /// 123456 becomes 123000 and 4521 becomes 4520; values with nums digits or fewer are
        /// unchanged.
        /// </summary>
        private static double SpecialRound(double value, int nums)
        {
            string valueStr = value.ToString("F0");
            int len = valueStr.Length;
            char[] digits = valueStr.ToCharArray();
            for (int i = nums; i < len; i++)
            {
                digits[i] = '0';
            }

            string result = new string(digits);

            return Convert.ToDouble(result);
        }

        /// <summary>
        /// New level = 2 + floor(world level × 0.1) + floor(log base 1.1 of world level × 0.1). For
        /// world level 50 this is 2 + 5 + floor(4.10) = 11; world level 1 gives 2.
        /// </summary>
        public void Prestige()
        {
            int level = Engine.Instance.world.CurrentLevel;

            // Magic formula
            Level = 2 + (ulong)(level * 0.1) + (ulong)(Math.Log(level, 1.1) * 0.1);
            Recalc();
        }

        /// <summary>
        /// Bonuses are only registered while the item is Active, so only then are they removed from
        /// BonusRegistry. The list is cleared in every state.
        /// </summary>
        public void DropBonuses()
        {
            if (State == States.Active)
            {
                foreach (ItemBonus bonus in Bonuses)
                {
                    BonusRegistry.Instance.RemoveBonus(bonus);
                }
            }
            Bonuses.Clear();
        }

        /// <summary>
        /// Bonuses are unregistered before the change and registered after it. Going from Active to
        /// Active therefore re-applies them without adding them twice, and leaving Active takes
        /// them all out.
        /// </summary>
        public void SetState(States new_state)
        {
            // Drop Bonuses
            if (State == States.Active)
            {
                    foreach (ItemBonus bonus in Bonuses)
                    {
                        BonusRegistry.Instance.RemoveBonus(bonus);
                    }
            }

            State = new_state;

            // Apply Bonuses
            if(State == States.Active)
            {
                foreach (ItemBonus bonus in Bonuses)
                {
                    BonusRegistry.Instance.AddBonus(bonus);
                }
            }

            dispatcher.Invoke((int)EventTypes.Updated);
        }

        /// <summary>
        /// Returns the price for the current level; removing the item is left to Inventory.
        /// </summary>
        public double Sell()
        {
            dispatcher.Invoke((int)EventTypes.Sold);
            return UpgradePrice;
        }

        public void Remove()
        {
            dispatcher.Invoke((int)EventTypes.Removed);
        }

        /// <summary>
        /// Active items sort first, then Undiscovered before Discovered, then higher RareLevel,
        /// then higher Level. Two Undiscovered items of equal RareLevel compare equal. An object
        /// that is not an InventoryItem compares equal, and null sorts before this item.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (State == States.Active)
            {
                // Active item always at start of list
                // One Acive item can be only
              return obj == this ? 0 : -1;
            }

            if (obj == null) return 1;

            InventoryItem other = obj as InventoryItem;
            if (other != null)
            {
                if (other.State == States.Active)
                {
                    return 1;
                }

                if (State != States.Undiscovered && other.State == States.Undiscovered)
                {
                    return 1;
                }
                else if (State == States.Undiscovered && other.State != States.Undiscovered)
                {
                    return -1;
                }

                if(Desc.value.RareLevel != other.Desc.value.RareLevel)
                {
                    // Subtracting this item's RareLevel from the other's puts the higher rarity
                    // first.
                    return other.Desc.value.RareLevel - Desc.value.RareLevel;
                }

                if (State == States.Undiscovered && other.State == States.Undiscovered)
                {
                    return 0;
                }

                if (Level > other.Level)
                {
                    return -1;
                }
                else if (Level < other.Level)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Bonuses and State go into the descriptor, which the save-descriptor constructor reads
        /// back.
        /// </summary>
        public InventoryItemSaveDesc ToSaveDesc()
        {
            InventoryItemSaveDesc d = new InventoryItemSaveDesc();
            foreach (ItemBonus bonus in Bonuses)
            {
                d.Bonuses.Add(bonus.ToSaveDesc());
            }
            d.ItemDescID = Desc.ID;
            d.State = State;
            d.Level = Level;
            d.Type = Type;
            return d;
        }
    }

}
