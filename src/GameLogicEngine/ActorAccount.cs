/*
 * A balance of one currency. Add scales the incoming amount by two bonuses, then updates the
 * balance, the actor statistics and the StatEngine currency report, and raises Add. Spend succeeds
 * only when the balance covers the amount. Drop empties the balance and returns what it held.
 * ValueStr is reformatted after each change so displays can read it directly. Load sets the
 * balance without events or statistics.
 */
namespace GameLogicEngine
{
    public class ActorAccount : GLEBase
    {
        public enum EventTypes { Add, Spend, Drop}

        private double Value;
        private StatisticsHandler StatsHandler;
        /// <summary>
        /// Fraction added on top of incoming amounts, so 0.2 means +20%.
        /// </summary>
        double Bonus;        //Бонус к получаемым ресурсам
        public string ValueStr;
        ActorStatistics.Items StatKind;
        string StatKey;
        ItemBonus.BonusTarget SecondBonusType;

        public ActorAccount(StatisticsHandler stats_handler, ActorStatistics.Items kind, ItemBonus.BonusTarget bonus_registry_type, string stat_key)
        {
            StatKey = stat_key;
            SecondBonusType = bonus_registry_type;
            StatKind = kind;
            StatsHandler = stats_handler;
            UpdateValueStr();
        }

        public double Add(double base_money)
        {
            // The registry bonus is read as a percentage: base 100 with Bonus 0.2 and registry 50
            // gives 100 * 1.2 * 1.5 = 180.
            double add_money = base_money * (1.0f + Bonus) * (1.0 + BonusRegistry.Instance.GetBonusSize(SecondBonusType) / 100.0);
            Value += add_money;
            UpdateValueStr();
            StatsHandler.AddStats(StatKind, add_money);
            // Reported only when a stat key is set and the amount fits in an int; the cast drops
            // the fraction.
            if(StatKey.Length != 0 && add_money < int.MaxValue)
                StatEngine.Instance.CurrencyAccrual((int)add_money, StatKey, 1);
            dispatcher.Invoke((int)EventTypes.Add);
            
            return add_money;
        }

        public bool Spend(double money)
        {
            // A balance equal to the amount is enough and leaves 0; a refused spend changes
            // nothing and raises no event.
            if (Value >= money)
            {
                Value -= money;
                UpdateValueStr();
                if (StatKey.Length != 0 && money < int.MaxValue)
                    StatEngine.Instance.CurrencyAccrual((int)money, StatKey, -1);
                dispatcher.Invoke((int)EventTypes.Spend);
                return true;
            }
            return false;
        }

        public double Get()
        {
            return Value;
        }

        public void SetBonus(double bonus)
        {
            Bonus = bonus;
        }

        private void UpdateValueStr()
        {
            ValueStr = EngineUtilities.ConvertToString(Value);
        }

        public double Drop()
        {
            double tmp = Value;
            Value = 0;
            UpdateValueStr();
            dispatcher.Invoke((int) EventTypes.Drop);
            return tmp;
        }

        /// <summary>
        /// Sets the balance silently: no statistics, no StatEngine report, no event.
        /// </summary>
        public void Load(double value)
        {
            Value = value;
            UpdateValueStr();
        }
    }

}
