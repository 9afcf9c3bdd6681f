/*
 * Models the player: currencies, statistics, inventory-based combat numbers, abilities, officers,
 * escort ships and XP levels, plus an asset that prices each level. Damage, max HP and ability
 * power each multiply an equipped item's strength by 2 during null-element overload, by one plus a
 * bought bonus fraction and by one plus a registry bonus percent over 100. Incoming damage passes
 * through a one-second last-chance grace that only expires while Update keeps counting it down.
 * Changes are reported through dispatcher events, and Save and Load copy every account and list to
 * and from a SaveDesc.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace GameLogicEngine
{
    [Serializable]
    public class LevelUpReward
    {
        public enum PrizeType
        {
            Ability,
            HardCurrency,
            Medal,
            Officer,
            AbilityUpgrade
        }

        public PrizeType type;
        public int prize;
    }

    [Serializable]
    public class LevelUpData
    {
        public ulong Level;
        public double Price;
        public LevelUpReward reward;
    }

    /// <summary>
    /// Data[0] describes reaching level 2, so level N reads Data[N - 2] and the top level is
    /// Data.Length + 1; a level not above 1 or past the top falls back to the last entry. With 10
    /// entries, level 5 reads Data[3] and level 12 reads Data[9]. At least one entry is needed, or
    /// the fallback index is -1.
    /// </summary>
    [CreateAssetMenu(menuName = "Game/Configs/LevelUPs")]
    public class PlayerLevelUpConfig : ScriptableObject
    {
        public LevelUpData[] Data;

        int MaxLevel;

        public double GetLevelPrice(int Level)
        {
            return (Level <= GetMaxLevel() && Level > 1) ? GetData(Level).Price : GetData(GetMaxLevel()).Price;
        }
        public LevelUpReward GetPrize(int Level)
        {
            return GetData(Level).reward;
        }
        public LevelUpData GetData(int level)
        {
            return (level <= GetMaxLevel() && level > 1) ? Data[level - 2] : Data[GetMaxLevel() - 2];
        }
        /// <summary>
        /// Recomputes and stores MaxLevel on every call.
        /// </summary>
        public int GetMaxLevel()
        {
            MaxLevel = Data.Length + 1;
            return MaxLevel;
        }
    }


    public class PlayerActor : GLEBase, IBattleActor, StatisticsHandler
    {
        public enum EventTypes
        {
            Damaged,
            ZeroHP,
            Died,
            Despawn,
            LevelUp,
            AbilityChange,
            BonusBought,
            OfficersUpdate,
            OverloadStart,
            OverloadStop
        }

        string LevelSaveKey = "PlayerLevel";
        public Inventory PlayerInventory;
        public ActorStatistics SessionStats;
        public ActorStatistics TotalStats;
        public ActorStatistics LocationStats;
        public ActorBonuses Bonuses;

        public ActorAccount Money;
        /// <summary>
        /// Private; changed only through AddHardCurrency and SpendHardCurrency, which both save at
        /// once, and through Load.
        /// </summary>
        ActorAccount HardCurrency;
        public ActorAccount Tokens;
        public ActorAccount PreTokens;
        public ActorAccount XP;
        public ActorAccount OfficerMedals;
        public ActorAccount ShieldRepairs;
        public ActorAccount PreNullElements;
        public ActorAccount NullElements;
        public ActorAccount HyperdriveTicket;

        double CurrentHP;

        int Level;
        public List<Officer> Officers;

        public List<EscortShip> EscortShips;

        float LastAttackTime;

        public List<AbilitySlot> Abilities;

        PlayerLevelUpConfig LevelUpConfig;

        public int CommandPoints;

        /// <summary>
        /// Set by the first lethal hit and cleared by Die, Despawn, Prestige and AddHP; while set,
        /// evasion gains 10 percent. LastChanceDelay holds the seconds left, reduced by Update.
        /// </summary>
        bool LastChanceOn;
        float LastChanceDelay;

        public bool NullElementOverloadOn;

        bool StarterKitConsumed;

        /// <summary>
        /// Each account is tied to a statistics item, a bonus target and a name. Officers and
        /// escort ships follow the order of GameConfig.Instance, so EscortShips[0] is the first
        /// configured ship. Three ability slots are made with IDs 0 to 2.
        /// </summary>
        public PlayerActor(PlayerLevelUpConfig level_up_config, InventoryConfig InvConf)
        {
            PlayerInventory = new Inventory(this, InvConf);
            Money = new ActorAccount(this, ActorStatistics.Items.MoneyCollect, ItemBonus.BonusTarget.AdditionalMoney, "Coins");
            Tokens = new ActorAccount(this, ActorStatistics.Items.TokensGained, ItemBonus.BonusTarget.FakeBonus, "Tokens");
            HardCurrency = new ActorAccount(this, ActorStatistics.Items.HardCurrencyEarned, ItemBonus.BonusTarget.FakeBonus, "Crystals");
            PreTokens = new ActorAccount(this, ActorStatistics.Items.PreTokensGained, ItemBonus.BonusTarget.FakeBonus, "PreTokens");
            XP = new ActorAccount(this, ActorStatistics.Items.XP, ItemBonus.BonusTarget.FakeBonus, "XP");
            OfficerMedals = new ActorAccount(this, ActorStatistics.Items.OfficerMedals, ItemBonus.BonusTarget.FakeBonus, "OfficerMedals");
            ShieldRepairs = new ActorAccount(this, ActorStatistics.Items.ShieldRepairs, ItemBonus.BonusTarget.FakeBonus, "ShieldRepairs");
            NullElements = new ActorAccount(this, ActorStatistics.Items.NullElements, ItemBonus.BonusTarget.FakeBonus, "NullElements");
            PreNullElements = new ActorAccount(this, ActorStatistics.Items.PreNullElementsGained, ItemBonus.BonusTarget.FakeBonus, "PreNullElements");
            HyperdriveTicket = new ActorAccount(this, ActorStatistics.Items.HyperdriveTickets, ItemBonus.BonusTarget.FakeBonus, "Hyperdrives");

            Bonuses = new ActorBonuses();

            SessionStats = new ActorStatistics();
            TotalStats = new ActorStatistics();
            LocationStats = new ActorStatistics();
            LevelUpConfig = level_up_config;
            Level = 1;
            CommandPoints = 1;

            Abilities = new List<AbilitySlot>();
            Abilities.Add(new AbilitySlot(0, true));
            Abilities.Add(new AbilitySlot(1, true));
            Abilities.Add(new AbilitySlot(2, true));

            Officers = new List<Officer>();
            foreach (OfficerDesc desc in GameConfig.Instance.Officers)
                Officers.Add(new Officer(desc.ID, desc.DefaultLevel));

            EscortShips = new List<EscortShip>();
            foreach (EscortShipDesc desc in GameConfig.Instance.EscortShips)
                EscortShips.Add(new EscortShip(desc));
        }

        /// <summary>
        /// Adds a uniform spread of up to 3 percent either way: damage 100 with a roll of -0.5
        /// gives a spread of -1.5 and a hit of 98.5. The time is stored for isReadyToDamage.
        /// </summary>
        public double Atack()
        {
            double damage = CalcDamage();

            double rand = UnityEngine.Random.Range(-1f, 1f);
            rand = rand * damage * 0.03;

            if (rand >= 0)
                damage += rand;
            else
                damage -= Math.Abs(rand);

            LastAttackTime = Time.time;

            return damage;
        }

        /// <summary>
        /// Strength scores multiply a DPS figure by max HP.
        /// </summary>
        public double GetStrenghtAuto()
        {
            return GetAutoDPS() * CalcMaxHP();
        }

        public double GetStrenghtMatual()
        {
            double ManualDPS = GetManualDPS();
            double MaxHP = CalcMaxHP();

            return ManualDPS * MaxHP;
        }

        /// <summary>
        /// Adds half the ability power, floored, to the automatic DPS.
        /// </summary>
        public double GetManualDPS()
        {
            double AutoDPS = GetAutoDPS();
            double AbilityDamage = Math.Floor(CalcAbilityPower() * 0.5);

            return AbilityDamage + AutoDPS;
        }

        /// <summary>
        /// Expected damage per shot with a critical counted as double is damage × (1 + p); damage
        /// 100 at the base p of 0.09 and 3 shots per second gives 109 × 3 = 327, floored.
        /// </summary>
        public double GetAutoDPS()
        {
            double damage = CalcDamage();

            damage = damage * (1 - GetCriticalHitProbability()) + damage * 2 * GetCriticalHitProbability();

            return Math.Floor(damage * GetRateOfFire());
        }

        public double GetHP()
        {
            return CurrentHP;
        }

        /// <summary>
        /// The gap between shots is the inverse of the rate of fire: 1/3 second at base, about 0.22
        /// seconds with a 50 percent rate bonus. The comparison is strict.
        /// </summary>
        public bool isReadyToDamage()
        {
            float CurrentTime = Time.time;
            float AttackDelay = 1f / GetRateOfFire();

            float NextAttackTime = LastAttackTime + AttackDelay;

            bool Result = CurrentTime > NextAttackTime;

            return Result;
        }

        /// <summary>
        /// Clamps only from above; no lower bound is applied.
        /// </summary>
        public void SetHP(double hp)
        {
            double MaxHp = CalcMaxHP();
            if (hp > MaxHp)
                hp = MaxHp;
            CurrentHP = hp;
        }

        /// <summary>
        /// Example: armor strength 1000, DefenceBonus 0.5 and a 20 percent Health registry bonus
        /// give 1000 × 1.5 × 1.2 = 1800, or 3600 during overload. CalcDamage and CalcAbilityPower
        /// use the same shape.
        /// </summary>
        public double CalcMaxHP()
        {
            return (NullElementOverloadOn ? 2 : 1) * PlayerInventory.Armor.Strenght * (1 + Bonuses.Get(ActorBonuses.BonusTypes.DefenceBonus))
                * (1 + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Health) / 100.0);
        }

        public double CalcDamage()
        {
            return (NullElementOverloadOn ? 2 : 1) * PlayerInventory.Weapon.Strenght * (1 + Bonuses.Get(ActorBonuses.BonusTypes.DamageBonus))
                * (1 + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Damage) / 100.0);
        }

        public void AddInventoryItem(InventoryItem item)
        {
            // The item's level becomes the highest level held for its type plus 0, 1 or 2, as the
            // integer Range excludes its upper bound. Items of rarity 3 add to RareItemsFounded.
            item.LevelSetup(PlayerInventory.GetMaxItemLevel(item.Type) + (ulong)UnityEngine.Random.Range(0, 3));
            PlayerInventory.AddItem(item);
            if (item.Desc.value.RareLevel == 3)
                AddStats(ActorStatistics.Items.RareItemsFounded, 1);
        }

        public void RemoveInventoryItem(InventoryItem item)
        {
            PlayerInventory.RemoveItem(item);
        }

        public double CalcAbilityPower()
        {
            return (NullElementOverloadOn ? 2 : 1) * PlayerInventory.Ability.Strenght * (1 + Bonuses.Get(ActorBonuses.BonusTypes.AbilityBonus))
                * (1 + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.AbilityStrenght) / 100.0);
        }

        /// <summary>
        /// Every stat goes to the session, total and location trackers at once.
        /// </summary>
        public void AddStats(ActorStatistics.Items item, double val)
        {
            SessionStats.Add(item, val);
            TotalStats.Add(item, val);
            LocationStats.Add(item, val);
        }

        public double GetHpTruePercent()
        {
            return CurrentHP / CalcMaxHP();
        }

        /// <summary>
        /// Display curve: above 20 percent, 0.2..1 maps linearly onto 0.1..1, so 0.6 shows as 0.55;
        /// at or below it the value is halved, meeting 0.1 at 0.2.
        /// </summary>
        public float GetHpPercent()
        {
            double result = CurrentHP / CalcMaxHP();

            if (result > 0.2f)
                result = ((result - 0.2f) / 0.8f) * 0.9f + 0.1f;
            else
                result = result / 2;

            return (float)result;
        }

        /// <summary>
        /// Damage strictly below HP is subtracted. The first hit that would kill instead leaves 1
        /// HP and starts a one-second grace in which further lethal hits change nothing while
        /// smaller ones still subtract. Once Update has taken the delay below zero, a lethal hit
        /// zeroes HP and either fires ZeroHP in a boss fight, leaving the grace flag set, or calls
        /// Die. Returns the HP left.
        /// </summary>
        public double ApplyDamage(double damage)
        {
            if (CurrentHP > damage)
            {
                CurrentHP -= damage;
            }
            else
            {
                //Last Chance mechanic
                if (!LastChanceOn)
                {
                    CurrentHP = 1;
                    LastChanceOn = true;
                    LastChanceDelay = 1f;
                }
                else
                    if (LastChanceDelay < 0)
                {
                    CurrentHP = 0;

                    if (Engine.Instance.CurrentState == Engine.JourneyStates.BossFight)
                        dispatcher.Invoke((int)EventTypes.ZeroHP);
                    else
                        Die();
                }
            }

            return CurrentHP;
        }

        /// <summary>
        /// Clearing the grace flag means the next lethal hit starts a new grace; the death reaches
        /// StatEngine before Died fires.
        /// </summary>
        public void Die()
        {
            CurrentHP = 0;
            LastChanceOn = false;
            StatEngine.Instance.PlayerDeath();
            dispatcher.Invoke((int)EventTypes.Died);
        }

        /// <summary>
        /// A slot that is not ready ignores the request; an out-of-range SlotID throws from the
        /// list indexer.
        /// </summary>
        public void ActivateSkill(int SlotID)
        {
            if (Abilities[SlotID].isReady())
                Abilities[SlotID].Activation();
        }

        /// <summary>
        /// Needs calling every frame: it ticks each ability slot and is the only place the
        /// last-chance delay shrinks.
        /// </summary>
        public void Update(float dt)
        {
            foreach (var item in Abilities)
                item.Update();

            if (LastChanceOn)
                LastChanceDelay -= dt;
        }

        public void UpdateTimeStats(float dt)
        {
            AddStats(ActorStatistics.Items.TimePlayed, dt);
        }

        public void ResetAbilities()
        {
            foreach (var item in Abilities)
                item.Reset();
        }

        /// <summary>
        /// After each purchase PreTokens takes the current TokenBonus, TechnologiesBought goes up
        /// and BonusBought fires.
        /// </summary>
        public void AddActorBonus(ActorBonuses.BonusTypes type, double value)
        {
            Bonuses.Add(type, value);
            PreTokens.SetBonus(Bonuses.Get(ActorBonuses.BonusTypes.TokenBonus));
            AddStats(ActorStatistics.Items.TechnologiesBought, 1);
            dispatcher.Invoke((int)EventTypes.BonusBought);
        }

        /// <summary>
        /// Session stats are dropped before Prestiges is added, so the new session starts at one
        /// prestige while totals keep growing; of the accounts only Money is reset.
        /// </summary>
        public void Prestige()
        {
            SessionStats.Drop(true);
            AddStats(ActorStatistics.Items.Prestiges, 1);
            Money.Drop();
            this.PlayerInventory.Prestige();
            this.LastChanceOn = false;
        }

        public void AttackInit(AttackDescriptor desc)
        {
            AttackDispatcher.Invoke(desc);
        }

        public void Despawn()
        {
            LastChanceOn = false;
            dispatcher.Invoke((int)EventTypes.Despawn);
        }

        public double GetSkillDamage(int SkillSlotID)
        {
            return Abilities[SkillSlotID].GetDamage(CalcAbilityPower());
        }

        public ShipRoot GetShipRoot()
        {
            return Root;
        }

        public float GetCriticalHitStrenght()
        {
            return (float)(2.0 * (1 + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.CriticalHitDamage) / 100.0));
        }

        /// <summary>
        /// Base chance 0.09 plus the registry bonus read as a percent: a bonus of 5 gives 0.14.
        /// </summary>
        public float GetCriticalHitProbability()
        {
            return .09f + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.CriticalHitRate) / 100f;
        }

        public float GetEvasionProbability()
        {
            return BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Evasion) / 100f + (LastChanceOn ? .1f : 0f);
        }

        public float GetRateOfFire()
        {
            float result = (float)(3.0 * (1.0 + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.RateOfFire) / 100.0));

            return result;
        }

        public double GetMaxHP()
        {
            return CalcMaxHP();
        }

        /// <summary>
        /// At most one level per call: XP must strictly exceed the next price, which is spent and
        /// the rest kept, so 150 XP against a price of 100 leaves 50. The level is clamped to the
        /// config maximum.
        /// </summary>
        public void AddXP(double value)
        {
            XP.Add(value);
            double price = LevelUpConfig.GetLevelPrice(Level + 1);
            if (price < XP.Get())
            {
                XP.Spend(price);
                Level++;
                if (Level > LevelUpConfig.GetMaxLevel())
                    Level = LevelUpConfig.GetMaxLevel();
                dispatcher.Invoke((int)EventTypes.LevelUp);
            }
        }

        public double GetNextLevelXP()
        {
            return LevelUpConfig.GetLevelPrice(Level + 1);
        }

        public int GetPlayerLevel()
        {
            return Level;
        }
        public LevelUpReward GetLevelUpReward()
        {
            return LevelUpConfig.GetPrize(Level);
        }

        /// <summary>
        /// Buys only the cheapest of the three item upgrades. At level 2 armor, and below level 4
        /// the ability, are compared at 999999, so they win only when every other option costs
        /// more. Ties stay with the weapon, then armor, as the comparisons are strict. If the
        /// cheapest is unaffordable nothing is bought, even when another is affordable, and false
        /// is returned.
        /// </summary>
        public bool AutoSpendMoney_PriceStrategy(int CurrectLevel)
        {
            double WeaponPrice = InventoryItem.CalcPrice(PlayerInventory.Weapon.Level, InventoryItem.ItemTypes.Weapon);
            double ArmorPrice = InventoryItem.CalcPrice(PlayerInventory.Armor.Level, InventoryItem.ItemTypes.Armor);
            double AbilityPrice = InventoryItem.CalcPrice(PlayerInventory.Ability.Level, InventoryItem.ItemTypes.Ability);

            if (CurrectLevel == 2)
                ArmorPrice = 999999;

            if (CurrectLevel < 4)
                AbilityPrice = 999999;

            double MinPrice = WeaponPrice;
            InventoryItem.ItemTypes MinPriceItem = InventoryItem.ItemTypes.Weapon;

            if (ArmorPrice < MinPrice)
            {
                MinPriceItem = InventoryItem.ItemTypes.Armor;
                MinPrice = ArmorPrice;
            }

            if (AbilityPrice < MinPrice)
                MinPriceItem = InventoryItem.ItemTypes.Ability;

            double price = 0;

            switch (MinPriceItem)
            {
                case InventoryItem.ItemTypes.Ability:
                    price = InventoryItem.CalcPrice(PlayerInventory.Ability.Level, InventoryItem.ItemTypes.Ability);
                    if (Money.Get() >= price)
                    {
                        Money.Spend(price);
                        PlayerInventory.Ability.Upgrade();
                        return true;
                    }
                    break;
                case InventoryItem.ItemTypes.Weapon:
                    price = InventoryItem.CalcPrice(PlayerInventory.Weapon.Level, InventoryItem.ItemTypes.Weapon);
                    if (Money.Get() >= price)
                    {
                        Money.Spend(price);
                        PlayerInventory.Weapon.Upgrade();
                        return true;
                    }
                    break;
                case InventoryItem.ItemTypes.Armor:
                    price = InventoryItem.CalcPrice(PlayerInventory.Armor.Level, InventoryItem.ItemTypes.Armor);
                    if (Money.Get() >= price)
                    {
                        Money.Spend(price);
                        PlayerInventory.Armor.Upgrade();
                        return true;
                    }
                    break;
            }

            return false;
        }

        public void ChangeAbility(int SlotID, AbilityDesc ability)
        {
            Abilities[SlotID].SetDesc(ability);
            dispatcher.Invoke((int)EventTypes.AbilityChange);
        }

        /// <summary>
        /// Saves at once, while SellItem schedules a save 0.1 seconds later.
        /// </summary>
        public InventoryItem SetActiveItem(InventoryItem item)
        {
            InventoryItem result = PlayerInventory.SetActive(item, false);
            SaveLoader.Instance.Save(false);
            return result;
        }

        public double SellItem(InventoryItem item)
        {
            double result = PlayerInventory.SellItem(item);
            SaveLoader.Instance.SheduleSave(0.1f);
            return result;
        }

        /// <summary>
        /// Keeps the HP fraction across the upgrade: at 50 percent of 1000, a new max of 1200 gives
        /// 600. Money is spent only when the inventory reports success, and true is returned
        /// whenever the price was affordable.
        /// </summary>
        public bool UpgradeItem(InventoryItem item)
        {
            double price = item.UpgradePrice;
            if (price <= Money.Get())
            {
                double HpPercent = GetHpTruePercent();
                if (PlayerInventory.UpgradeItem(item))
                    Money.Spend(price);
                CurrentHP = GetMaxHP() * HpPercent;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Calls flagged by gems_was_bought also add to HardCurrencyBought; every call saves and
        /// returns true.
        /// </summary>
        public bool AddHardCurrency(double amount, bool gems_was_bought = false)
        {
            Debug.Log("Gems added: " + amount);
            HardCurrency.Add(amount);
            if (gems_was_bought)
                AddStats(ActorStatistics.Items.HardCurrencyBought, amount);
            SaveLoader.Instance.Save(false);
            return true;
        }

        public double GetHardCurrency()
        {
            return HardCurrency.Get();
        }

        public string GetHardCurrencyValStr()
        {
            return HardCurrency.ValueStr;
        }

        /// <summary>
        /// Nothing is logged, counted or saved unless the account spend succeeds; the price is cast
        /// to int for the analytics call only.
        /// </summary>
        public bool SpendHardCurrency(double price, string WhereWasBuy, string WhatToBuy, int HowMuchWasBought)
        {
            if (HardCurrency.Spend(price))
            {
                StatEngine.Instance.InAppPurchase(WhereWasBuy, WhatToBuy, HowMuchWasBought, (int)price, "HardCurrency");
                AddStats(ActorStatistics.Items.HardCurrencySpended, price);
                SaveLoader.Instance.Save(false);
                return true;
            }
            else
                return false;
        }

        public bool isStarterKitConsumed()
        {
            return StarterKitConsumed;
        }

        /// <summary>
        /// Grants 275 hard currency counted as bought, 5000 tokens and one upgrade of the first
        /// escort ship, then marks the kit consumed.
        /// </summary>
        public bool AddStarterKit()
        {
            AddHardCurrency(275, true);
            Tokens.Add(5000);
            EscortShips[0].Upgrade();
            StarterKitConsumed = true;

            return true;
        }

        /// <summary>
        /// Linear search on ShipDescID; no match logs an error and returns null.
        /// </summary>
        public EscortShip GetEscortShip(EscortShipDesc desc)
        {
            for (int i = 0; i < EscortShips.Count; i++)
            {
                if (EscortShips[i].ShipDescID == desc)
                    return EscortShips[i];
            }
            Debug.LogError("Unknown escort ship descriptor in params!");
            return null;
        }

        /// <summary>
        /// Healing ends any last-chance grace, even when HP stays low.
        /// </summary>
        public void AddHP(double hp)
        {
            CurrentHP += hp;
            if (CurrentHP > GetMaxHP())
                CurrentHP = GetMaxHP();
            LastChanceOn = false;
        }

        /// <summary>
        /// The officer has to be in Officers. A level 0 officer is upgraded for free whatever its
        /// price; any other needs a non-negative price no larger than the medal balance, which is
        /// then spent. Success saves and fires OfficersUpdate.
        /// </summary>
        public bool UpgradeOfficer(Officer officer)
        {
            if (Officers.Contains(officer))
            {
                int price = officer.UpgradePrice();
                if ((price >= 0 && price <= OfficerMedals.Get()) || officer.Level == 0)
                {
                    if (officer.Level > 0)
                        OfficerMedals.Spend(price);
                    officer.UpgradeOfficer();
                    SaveLoader.Instance.Save(false);
                    dispatcher.Invoke((int)EventTypes.OfficersUpdate);
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Abilities, officers and escort ships are appended, so save needs empty lists. Each
        /// ability slot is stored in slot order as an ID, or an empty string when empty, which Load
        /// maps back by position.
        /// </summary>
        public void Save(ref SaveDesc save)
        {
            PlayerInventory.Save(ref save);

            save.SessionStats.Load(SessionStats);
            save.TotalStats.Load(TotalStats);
            save.LocationStats.Load(LocationStats);

            save.Money = Money.Get();
            save.HardCurrency = HardCurrency.Get();
            save.Tokens = Tokens.Get();
            save.PreTokens = PreTokens.Get();
            save.XP = XP.Get();
            save.OfficerMedals = OfficerMedals.Get();
            save.ShieldRepairs = ShieldRepairs.Get();
            save.NullElements = NullElements.Get();
            save.HyperdriveTickets = HyperdriveTicket.Get();
            save.PreNullElements = PreNullElements.Get();
            save.PlayerLevel = Level;
            save.CommandPoints = CommandPoints;
            save.StarterKitConsumed = StarterKitConsumed;
            foreach (AbilitySlot item in Abilities)
                save.Abilities.Add(item.WorkAbility != null ? item.WorkAbility.ID : String.Empty);
            foreach (Officer item in Officers)
                save.Officers.Add(item.DescID, item.Level);
            foreach (var item in EscortShips)
                save.EscortShips.Add(item.GetSaveDesc());
        }

        /// <summary>
        /// PreTokens takes its bonus from the current Bonuses and Tokens has its bonus zeroed
        /// before the balances load. The i-th saved ability goes to slot i, skipping empty strings.
        /// Every saved officer and escort ship entry is offered to each officer and ship, leaving
        /// the matching to their own load methods.
        /// </summary>
        public void Load(SaveDesc save)
        {
            PlayerInventory.Load(save);
            SessionStats.Load(save.SessionStats);
            TotalStats.Load(save.TotalStats);
            LocationStats.Load(save.LocationStats);
            
            Money.Load(save.Money);
            Tokens.SetBonus(0);
            Tokens.Load(save.Tokens);
            PreTokens.SetBonus(Bonuses.Get(ActorBonuses.BonusTypes.TokenBonus));
            PreTokens.Load(save.PreTokens);
            HardCurrency.Load(save.HardCurrency);
            XP.Load(save.XP);
            OfficerMedals.Load(save.OfficerMedals);
            ShieldRepairs.Load(save.ShieldRepairs);
            NullElements.Load(save.NullElements);
            HyperdriveTicket.Load(save.HyperdriveTickets);
            PreNullElements.Load(save.PreNullElements);
            Level = save.PlayerLevel;
            CommandPoints = save.CommandPoints;
            StarterKitConsumed = save.StarterKitConsumed;
            int i = 0;
            foreach (string item in save.Abilities)
            {
                if (item != String.Empty)
                    Abilities[i].SetDesc(item);
                i++;
            }
            foreach (var ofDesc in save.Officers)
                foreach (var item in Officers)
                    item.Load(ofDesc.Key, ofDesc.Value);
            foreach (var saveOfDesc in save.EscortShips)
                foreach (var item in EscortShips)
                    item.LoadFromSaveDesc(saveOfDesc);
        }

        /// <summary>
        /// The player never counts as a boss or as the main target.
        /// </summary>
        public bool isBoss()
        {
            return false;
        }

        public bool MainTarget()
        {
            return false;
        }

        /// <summary>
        /// HP doubles along with the factor of 2 in CalcMaxHP, keeping the fraction: 300 of 1000
        /// becomes 600 of 2000; stopping halves it back.
        /// </summary>
        public void StartNullElementOverload()
        {
            NullElementOverloadOn = true;
            CurrentHP = 2 * CurrentHP;
        }

        public void StopNullElementOverload()
        {
            NullElementOverloadOn = false;
            CurrentHP = CurrentHP / 2;
        }
    }
}
