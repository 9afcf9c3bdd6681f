/*
 * Per-type bonus totals stored in percent, together with how many times each type was added, both
 * indexed by BonusTypes. _ENUM_COUNT sizes the arrays, so it must stay the last member. Add and
 * Drop raise dispatcher event 0 so listeners can refresh.
 */
using UnityEngine;

namespace GameLogicEngine
{
    public class ActorBonuses : GLEBase
    {
        public enum BonusTypes 
        {
            MoneyBonus = 0, DamageBonus, AbilityBonus, DefenceBonus, TokenBonus, MoneyOffline, BattleMadness,
            _ENUM_COUNT
        };



        private double[] data;
        int[] bonuses_bought;

        public ActorBonuses()
        {
            data = new double[(int)BonusTypes._ENUM_COUNT];
            bonuses_bought = new int[(int)BonusTypes._ENUM_COUNT];
            Drop(false);
        }

        public void Add(BonusTypes item, double val)
        {
            data[(int)item] += val;
            // Each Add counts as one purchase, whatever its size.
            bonuses_bought[(int)item]++;
            dispatcher.Invoke(0);
        }

        public double GetDouble(BonusTypes item)
        {
            return data[(int)item];
        }

        public int GetBonusCount(BonusTypes item)
        {
            return bonuses_bought[(int)item];
        }

        /// <summary>
        /// Turns the stored percent into a fraction: 25 gives 0.25. GetDouble returns the raw
        /// percent.
        /// </summary>
        public double Get(BonusTypes item)
        {
            return data[(int)item] / 100;
        }

        public void Drop(bool need_save)
        {
            // Clears both the totals and the purchase counts.
            for (int i = 0; i < (int)BonusTypes._ENUM_COUNT; ++i)
            {
                data[i] = 0;
                bonuses_bought[i] = 0;
            }
            dispatcher.Invoke(0);
        }
    }

}
