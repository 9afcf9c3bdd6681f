/*
 * Running totals for the actor's statistics, one double per Items entry, stored in a serializable
 * array indexed by the enum value. Add accumulates, Drop zeroes every entry, and Load copies
 * values by index from another instance.
 */
using System;

namespace GameLogicEngine
{
    [Serializable]
    public class ActorStatistics : GLEBase
    {
        public enum Items
        {
            MoneyCollect, MaxLevel, LevelsRun, TimePlayed, TotalDamage, Frags, BossesKilled, InventoryItemsOpend, InventoryItemsUpgraded, 
            TechnologiesBought, ChestOpend, Prestiges, TokensGained, PreTokensGained, XP, HardCurrencyEarned, HardCurrencySpended,
            ADS_Watched, RealMoneyPayment, OfficerMedals, RareItemsFounded, WracksGained, ShieldRepairs, NullElements, HyperdriveTickets,
            HardCurrencyBought, SomeRewardsReceived, PreNullElementsGained, Sessions, SkillActivations, DirectionChages, BossTries, WracksToched,
            /// <summary>
            /// Must stay last because it sizes the array; saved values are matched by index, so a
            /// member inserted before existing ones would shift them onto the wrong item.
            /// </summary>
            _ENUM_COUNT
        }

        public double[] data;

        public ActorStatistics()
        {
            data = new double[(int)Items._ENUM_COUNT];
            Drop(false);
        }

        public void Add(Items item, double val)
        {
            
            data[(int)item] += val;
        }

        public double Get(Items item)
        {
  
            return data[(int)item];
        }

        public void Drop(bool need_save)
        {
            for (int i = 0; i < (int)Items._ENUM_COUNT; ++i)
                data[i] = 0;
        }

        public void Load(ActorStatistics load)
        {
            // Copies only the indexes both arrays have: a shorter saved array leaves the newer
            // items at their current values, and extra saved entries are ignored.
            for (int i = 0; i < (int)Items._ENUM_COUNT && i < load.data.Length;++i)
                data[i] = load.data[i];
            
        }
    }

}
