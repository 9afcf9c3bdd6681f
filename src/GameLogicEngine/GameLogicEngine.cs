/*
 * Runs the game's combat loop and journey flow. A lazily created singleton Engine moves through
 * JourneyStates: SetState runs the exit hook while CurrentState still holds the old state, then
 * switches, then runs the enter hook with the old state. Both hooks raise integer-coded events
 * through the dispatcher from GLEBase. Update ticks the player and achievements, keeps one main
 * target marked, and in Battle or BossFight makes the player and enemies trade pooled attack
 * descriptors, while ApplyDamage turns kills into money, XP, tokens and boss items. Player and
 * world events drive death, level changes and boss travel. EscortShip tracks a companion ship's
 * level and bonuses and spawns or removes its pooled ship.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;
using UnityEngine.Advertisements;
using Newtonsoft.Json;

namespace GameLogicEngine
{
    /// <summary>
    /// Central game engine. It owns the world, the player, the bonus library and achievements, and
    /// it is the listener that turns player and world events into journey state changes.
    /// </summary>
    public class Engine : GLEBase
    {
        public PlayerLevelUpConfig LevelUpConfig;


        /// <summary>
        /// Backing field for Instance; it stays null until GameConfig.Instance exists.
        /// </summary>
        private static Engine _instance = null;

        /// <summary>
        /// Values are sent as ints through dispatcher, so listeners must cast them back to this
        /// enum, as the handlers below do with their own sources' enums.
        /// </summary>
        public enum EventTypes
        {
            BattleBegin_EnterState, BattleBegin_EndState,
            Battle_EnterState, Battle_EndState,
            Death_EnterState, Death_EndState,
            ChooseCallBoss_EnterState, ChooseCallBoss_EndState,
            TravelToBoss_EnterState, TravelToBoss_EndState,
            BossFight_EnterState, BossFight_EndState,
            Prestige_EnterState, Prestige_EndState,
            EnemiesGroupBuilded, LevelFinished, NewLevel, MainTargetChanged, Resurrect, AdsChestSpawn, EngineLoadFinished, BossCallMinions, OfferShieldRepair
        }
        public enum JourneyStates
        {
            Initializations, BattleBegin, Battle, TravelToBoss, BossFight, Death, Prestige
        }

        /// <summary>
        /// Created on first access from GameConfig.Instance's configs. Before GameConfig.Instance
        /// exists this returns null, and the setter discards whatever is assigned.
        /// </summary>
        public static Engine Instance
        {
            get
            {
                if (_instance == null && GameConfig.Instance != null)
                {

                    _instance = new Engine(GameConfig.Instance.EconomicConfig, GameConfig.Instance.InventoryItemsConfig, GameConfig.Instance.ResearchBonuses);
                }
                return _instance;
            }
            set { }
        }

        /// <summary>
        /// Read by Update, the strike methods and the event handlers to decide what runs. Change it
        /// only through SetState so the exit and enter hooks fire.
        /// </summary>
        public JourneyStates CurrentState { get; set; }
        public PlayerActor Player { get; set; }
        public World world { get; set; }
        public BonusLibrary BonusLib { get; set; }
        private InventoryConfig inventory_config;

        /// <summary>
        /// Counts every enemy attack issued by BossStrike and SimpleEnemiesStrike together. With
        /// the ECM_Evasion bonus, the attacks issued when it is 0, 3, 6 and so on are always
        /// flagged as evaded.
        /// </summary>
        private ulong AttacksCounter;
        /// <summary>
        /// Set after a TimeRessurection revive in a boss fight and cleared when the player dies, so
        /// the revive works at most once per life.
        /// </summary>
        private bool FreeResurrectionUsed;

        public List<string> PurchasesCache = new List<string>();

        /// <summary>
        /// Reused buffer of strike targets. PlayerStrike clears and refills it on every call to
        /// avoid allocating a new list each tick.
        /// </summary>
        private List<Enemy> EnemyList = new List<Enemy>(50);
        private float TotalTimeInGame;
        public AchievementsEngine Achievements;
        /// <summary>
        /// While above zero, finishing a level keeps advancing until a boss level is reached. Each
        /// finished boss level uses one ticket, and declining a shield repair clears them all.
        /// </summary>
        public int BossTickets;

        /// <summary>
        /// Reads LevelsUpConfig from GameConfig.Instance directly, so it needs that config to
        /// exist, as the Instance getter ensures.
        /// </summary>
        public Engine(WorldEconomicConfig economic, InventoryConfig InvConf, ResearchBonusesConfig bonuses)
        {
            CurrentState = JourneyStates.Initializations;
            inventory_config = InvConf;
            world = new World(economic);
            BonusLib = new BonusLibrary(bonuses.bonuses);

            LevelUpConfig = GameConfig.Instance.LevelUpsConfig;
            dispatcher.Invoke((int)EventTypes.NewLevel);

            // Weights for the ad chest type picked in SetupAdsChest. They add up to 1.0, and money
            // chests carry by far the largest weight.
            ads_chest_rnd_weight.Add(0.8f, ADSInfo.ChestType.MoneyAds);
            ads_chest_rnd_weight.Add(0.15f, ADSInfo.ChestType.XpAds);
            ads_chest_rnd_weight.Add(0.025f, ADSInfo.ChestType.GemsAds);
            ads_chest_rnd_weight.Add(0.025f, ADSInfo.ChestType.MedalAds);

            Player = new PlayerActor(LevelUpConfig, InvConf);
            // Player events reach PlayerEventsHandler, and world events reach
            // WorldLevelEventsHandler, registered just below.
            Player.dispatcher.AddListener(PlayerEventsHandler);

            world.dispatcher.AddListener(WorldLevelEventsHandler);

            Achievements = new AchievementsEngine();
        }

        /// <summary>
        /// Runs after CurrentState already holds the new state; oldState is where the journey came
        /// from. Coming back to BattleBegin from Prestige raises no BattleBegin event. Coming from
        /// Death drops the current enemy group. Coming from Initializations refills HP. Battle
        /// builds a fresh enemy group between its two events. TravelToBoss and BossFight clear
        /// regular enemies off the field.
        /// </summary>
        private void EnterState(JourneyStates oldState)
        {
            switch (CurrentState)
            {
                case JourneyStates.BattleBegin:
                    {
                        if (oldState != JourneyStates.Prestige)
                        {
                            dispatcher.Invoke((int)Engine.EventTypes.BattleBegin_EnterState);
                        }
                        if (oldState == JourneyStates.Death)
                            world.GetCurrentLevel().DropGroup();

                        if (oldState == JourneyStates.Initializations)
                            Player.SetHP(Player.GetMaxHP());
                        break;
                    }
                case JourneyStates.Battle:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.Battle_EnterState);
                        world.GetCurrentLevel().BuildGroupOfEnemies(false);
                        dispatcher.Invoke((int)Engine.EventTypes.EnemiesGroupBuilded);
                        break;
                    }

                case JourneyStates.Death:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.Death_EnterState);
                        break;
                    }
                case JourneyStates.Prestige:
                    {
                        // Player, then world, then abilities are reset before NewLevel, so
                        // listeners of that event already see the reset level.
                        Player.Prestige();
                        world.Prestige();
                        Player.ResetAbilities();
                        dispatcher.Invoke((int)Engine.EventTypes.NewLevel);
                        dispatcher.Invoke((int)Engine.EventTypes.Prestige_EnterState);
                        break;
                    }
                case JourneyStates.TravelToBoss:
                    {
                        // Refills to CalcMaxHP, while most other refills here use GetMaxHP.
                        Player.SetHP(Player.CalcMaxHP());
                        Player.ResetAbilities();

                        foreach (var v in world.GetCurrentLevel().Enemies)
                        {
                            v.Despawn();
                        }

                        dispatcher.Invoke((int)Engine.EventTypes.TravelToBoss_EnterState);
                        break;
                    }
                case JourneyStates.BossFight:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.BossFight_EnterState);
                        world.GetCurrentLevel().Boss.PrepareForFight();
                        foreach (var v in world.GetCurrentLevel().Enemies)
                        {
                            // Only enemies that are alive and whose ship root is active are
                            // despawned; the others are left as they are.
                            if (v.isAlive() && v.GetShipRoot().isActiveAndEnabled)
                            {
                                v.Despawn();
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs before CurrentState changes, so it switches on the state being left.
        /// Initializations has no case, so leaving it raises no event. Leaving Death also resets
        /// abilities.
        /// </summary>
        private void ExitState(JourneyStates newState)
        {
            switch (CurrentState)
            {
                case JourneyStates.BattleBegin:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.BattleBegin_EndState);
                        break;
                    }
                case JourneyStates.Battle:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.Battle_EndState);
                        break;
                    }
                case JourneyStates.Death:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.Death_EndState);
                        Player.ResetAbilities();
                        break;
                    }
                case JourneyStates.TravelToBoss:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.TravelToBoss_EndState);
                        break;
                    }
                case JourneyStates.BossFight:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.BossFight_EndState);
                        break;
                    }
                case JourneyStates.Prestige:
                    {
                        dispatcher.Invoke((int)Engine.EventTypes.Prestige_EndState);
                        break;
                    }
            }
        }

        /// <summary>
        /// Order per tick: player, achievements, then the main-target check before any strike, so
        /// PlayerStrike sees a current main target. Only Battle and BossFight exchange attacks;
        /// other states just tick.
        /// </summary>
        public void Update(float dt)
        {

            Player.Update(dt);
            Achievements.Update();

            if (!CheckMainTarget())
                ChooseNewMainTarget();
            switch (CurrentState)
            {
                case JourneyStates.Battle:
                    {
                        UpdateBattle(dt);
                        break;
                    }
                case JourneyStates.BossFight:
                    {
                        UpdateBossBattle(dt);
                        break;
                    }
            }
        }
        /// <summary>
        /// True when a living regular enemy or a living boss carries the main-target flag. A
        /// missing boss counts as no boss target.
        /// </summary>
        private bool CheckMainTarget()
        {
            for (int i = 0; i < world.GetCurrentLevel().Enemies.Count; i++)
            {
                Enemy v = world.GetCurrentLevel().Enemies[i];
                if (v.isAlive() && v.isMainTarget)
                    return true;
            }
            if (world.GetCurrentLevel().Boss != null && world.GetCurrentLevel().Boss.isAlive() && world.GetCurrentLevel().Boss.isMainTarget)
                return true;
            return false;
        }



        /// <summary>
        /// Kept apart from Update. TotalTimeInGame drives the ad chest timing and is saved and
        /// restored by SaveAll and LoadAll.
        /// </summary>
        public void UpdateTotalTime(float dt)
        {
            TotalTimeInGame += dt;
            Player.UpdateTimeStats(dt);
        }

        public float GetTotalTimeInGame()
        {
            return TotalTimeInGame;
        }

        /// <summary>
        /// Builds the target list: the living boss first, but only on a boss level during
        /// BossFight, then every living regular enemy. Nothing is fired unless the player is ready.
        /// Each target not in warp gets its own pooled descriptor. The main target, or every target
        /// with MultiMainGun, takes the full attack and may crit; the rest take a fifth. Example:
        /// attack 100 gives 20 per secondary target.
        /// </summary>
        void PlayerStrike()
        {

            EnemyList.Clear();
            if (world.GetCurrentLevel().isBossLevel() && CurrentState == JourneyStates.BossFight && world.GetCurrentLevel().Boss.isAlive())
                EnemyList.Add(world.GetCurrentLevel().Boss);

            bool MultiAttack = BonusRegistry.Instance.isHaveBonus(ItemBonus.BonusTarget.MultiMainGun);

            foreach (var v in world.GetCurrentLevel().Enemies)
                if (v.isAlive())
                    EnemyList.Add(v);

            if (Player.isReadyToDamage())
            {
                double Attack = Player.Atack();

                bool Main = false;

                for (int i = 0; i < EnemyList.Count; i++)
                {
                    Enemy ecur = EnemyList[i];
                    if (ecur.isAlive() && ecur.Root.GetState() != ShipRoot.ShipStates.InWarp)
                    {
                        AttackDescriptor adsc = AttackDescriptor.itsPool.Spawn();
                        // Main is reassigned for every target, so one target's result never
                        // carries over to the next.
                        Main = ecur.isMainTarget || MultiAttack;
                        double d = Main ? Attack : Attack / 5;
                        if (Main)
                        {
                            if (Random.value < Player.GetCriticalHitProbability())
                            {
                                // The crit value is cast to ulong, which drops the fraction: 101 ×
                                // 1.5 = 151.5 becomes 151.
                                d = (ulong)(d * Player.GetCriticalHitStrenght());
                                adsc.isCrit = true;
                            }

                            adsc.Type = AttackDescriptor.AttackType.MainAttack;
                        }
                        else
                        {
                            adsc.Type = AttackDescriptor.AttackType.SecondaryAttack;
                        }
                        adsc.Attacker = Player;
                        adsc.AttackerRoot = Player.Root;
                        adsc.Target = ecur;
                        adsc.TargetRoot = ecur.Root;
                        adsc.Damage = d;
                        // The descriptor is handed to the player's attack flow; the damage itself
                        // is applied later through ApplyDamage.
                        Player.AttackInit(adsc);
                    }
                }
            }
        }
        /// <summary>
        /// At most one boss attack per tick, and only when the boss is alive, ready, its
        /// controllers allow it to attack the player, and the player is not in warp. Example:
        /// Evasion 15 without ECM gives a 0.15 chance that the hit is flagged as evaded.
        /// </summary>
        void BossStrike()
        {
            Enemy ecur = world.GetCurrentLevel().Boss;

            bool MultiAttack = BonusRegistry.Instance.isHaveBonus(ItemBonus.BonusTarget.MultiMainGun);
            bool ECM = BonusRegistry.Instance.isHaveBonus(ItemBonus.BonusTarget.ECM_Evasion);
            int Evasion = BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Evasion);

            if (ecur.isAlive() && ecur.isReadyToDamage() && ecur.GetShipRoot().action_controllers.RoleCanAttack(Player) && Player.Root.GetState() != ShipRoot.ShipStates.InWarp)
            {
                // Evasion bonus sizes are percentages, so they are divided by 100. ECM overrides
                // this with certainty on every third counted attack.
                float EvasionProb = ECM && AttacksCounter % 3 == 0 ? 1 : (float)Evasion / 100;

                double de = ecur.Atack();
                AttackDescriptor adsc = AttackDescriptor.itsPool.Spawn();
                adsc.Attacker = ecur;
                adsc.AttackerRoot = ecur.Root;
                adsc.Target = Player;
                adsc.TargetRoot = Player.Root;
                adsc.Damage = de;
                adsc.isEvade = UnityEngine.Random.value < EvasionProb;
                ecur.AttackInit(adsc);

                // Shared with SimpleEnemiesStrike, so the ECM cycle runs across boss and minion
                // attacks together.
                AttacksCounter++;
            }
        }
        /// <summary>
        /// Builds a fresh enemy group scaled by the boss's AbilityDPS, then tells listeners that
        /// minions were called.
        /// </summary>
        public void BossSummonMinions()
        {
            world.GetCurrentLevel().BuildGroupOfEnemies(false, Engine.Instance.world.GetCurrentLevel().Boss.AbilityDPS);
            dispatcher.Invoke((int)EventTypes.BossCallMinions);
        }
        /// <summary>
        /// Applies the same gate and evasion rule as BossStrike to each regular enemy in list
        /// order, so the third-attack ECM evasion can land on any enemy in the tick.
        /// </summary>
        void SimpleEnemiesStrike()
        {
            List<Enemy> elist = world.GetCurrentLevel().Enemies;


            bool ECM = BonusRegistry.Instance.isHaveBonus(ItemBonus.BonusTarget.ECM_Evasion);
            int Evasion = BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.Evasion);
            for (int i = 0; i < elist.Count; i++)
            {
                Enemy ecur = elist[i];
                if (ecur.isAlive() && ecur.isReadyToDamage() && ecur.GetShipRoot().action_controllers.RoleCanAttack(Player) && Player.Root.GetState() != ShipRoot.ShipStates.InWarp)
                {
                    float EvasionProb = ECM && AttacksCounter % 3 == 0 ? 1 : (float)Evasion / 100;

                    double de = ecur.Atack();
                    AttackDescriptor adsc = AttackDescriptor.itsPool.Spawn();
                    adsc.Attacker = ecur;
                    adsc.AttackerRoot = ecur.Root;
                    adsc.Target = Player;
                    adsc.TargetRoot = Player.Root;
                    adsc.Damage = de;
                    adsc.isEvade = UnityEngine.Random.value < EvasionProb;
                    ecur.AttackInit(adsc);

                    AttacksCounter++;
                }
            }
        }

        /// <summary>
        /// In boss fights the player strikes first, then the boss, then any minions.
        /// </summary>
        void UpdateBossBattle(float dt)
        {
            PlayerStrike();
            BossStrike();
            SimpleEnemiesStrike();
        }


        void UpdateBattle(float dt)
        {
            PlayerStrike();
            SimpleEnemiesStrike();
        }

        /// <summary>
        /// The exit hook sees the old CurrentState and the enter hook gets the old state as an
        /// argument. Setting the state a journey is already in still runs both hooks again.
        /// </summary>
        public void SetState(JourneyStates newState)
        {
            JourneyStates last = CurrentState;

            ExitState(newState);

            CurrentState = newState;

            EnterState(last);
        }

        /// <summary>
        /// Died moves to Death and re-arms the free resurrection. ZeroHP only matters during
        /// BossFight: the first time, with TimeRessurection, HP returns to half of CalcMaxHP (1000
        /// gives 500). If HP is still zero or less, a shield repair is offered instead.
        /// </summary>
        public void PlayerEventsHandler(int event_type)
        {
            switch ((PlayerActor.EventTypes)event_type)
            {
                case PlayerActor.EventTypes.Died:
                    {
                        SetState(JourneyStates.Death);
                        FreeResurrectionUsed = false;
                        break;
                    }
                case PlayerActor.EventTypes.ZeroHP:
                    {
                        if (!FreeResurrectionUsed && BonusRegistry.Instance.isHaveBonus(ItemBonus.BonusTarget.TimeRessurection) && CurrentState == JourneyStates.BossFight)
                        {
                            Player.SetHP(Player.CalcMaxHP() / 2);
                            FreeResurrectionUsed = true;
                        }

                        if (Player.GetHP() <= 0 && CurrentState == JourneyStates.BossFight)
                            dispatcher.Invoke((int)EventTypes.OfferShieldRepair);
                        break;
                    }
            }
        }

        /// <summary>
        /// A finished enemy group in Battle goes back to BattleBegin, which builds the next group.
        /// A finished level advances the world, resets per-location stats and abilities, and
        /// restarts at BattleBegin.
        /// </summary>
        public void WorldLevelEventsHandler(int event_type)
        {
            switch ((World.EventTypes)event_type)
            {
                case World.EventTypes.LevelGroupDone:
                    if (CurrentState == JourneyStates.Battle)
                        SetState(JourneyStates.BattleBegin);
                    break;
                case World.EventTypes.LevelProgressDone:
                    dispatcher.Invoke((int)EventTypes.LevelFinished);
                    // The ticket is used for the level being left, before the world moves on.
                    if (world.GetCurrentLevel().isBossLevel() && BossTickets > 0)
                        BossTickets--;
                    // Advances at least once. With tickets left it keeps going until a boss level,
                    // counting LevelsRun for every step; if the next boss level is three ahead, it
                    // steps three times. MaxLevel rises by one only when the new level passes the
                    // recorded maximum.
                    do {
                        world.NextLevel();
                        Player.AddStats(ActorStatistics.Items.LevelsRun, 1);
                        if (Player.TotalStats.Get(ActorStatistics.Items.MaxLevel) < world.CurrentLevel)
                            Player.AddStats(ActorStatistics.Items.MaxLevel, 1);
                    }
                    while (BossTickets != 0 && !world.GetCurrentLevel().isBossLevel());
                    
                    Player.LocationStats.Drop(true);
                    dispatcher.Invoke((int)EventTypes.NewLevel);
                    Player.ResetAbilities();
                    SetState(JourneyStates.BattleBegin);

                    break;

                case World.EventTypes.LevelReadyForBoss:

                    break;
            }
        }
        /// <summary>
        /// Counts a received reward in the player's stats and passes its type to StatEngine.
        /// </summary>
        public void AddRewardStat(string type)
        {
            Player.AddStats(ActorStatistics.Items.SomeRewardsReceived, 1);
            StatEngine.Instance.SomeReward(type);
        }


        /// <summary>
        /// Uses one stored shield repair to put HP back at half of GetMaxHP. With none left it logs
        /// an error and falls through to the decline path, so the player dies.
        /// </summary>
        public void ChargeShieldForFree()
        {
            if (Player.ShieldRepairs.Spend(1))
            {
                Player.SetHP(Player.GetMaxHP()* 0.5);
            }
            else
            {
                Debug.LogError("Call Engine.ChargeShieldForFree with no null-elements");
                ChargeShieldDecline();
            }
        }

        /// <summary>
        /// Pays cost in hard currency for the same half-HP refill. When the spend fails, the player
        /// dies through ChargeShieldDecline.
        /// </summary>
        public void ChargeShieldForMoney(double cost)
        {
            if (Player.SpendHardCurrency(cost, "Shield Repair Offer Panel", "EmergencyBattery", 1))
            {
                Player.SetHP(Player.GetMaxHP() * 0.5);
            }
            else
            {
                Debug.LogError("Call Engine.ChargeShieldForMoney with no gems");
                ChargeShieldDecline();
            }
        }

        /// <summary>
        /// Clears boss tickets before the player dies, so later level advances do not skip ahead to
        /// a boss.
        /// </summary>
        public void ChargeShieldDecline()
        {
            BossTickets = 0;
            Player.Die();
        }

        /// <summary>
        /// Allowed once the level's progress is done or while boss tickets remain. A repeat call
        /// during TravelToBoss is ignored, so tries are not counted twice.
        /// </summary>
        public void CallTheBoss()
        {
            if (
                world.GetCurrentLevel().isProgressDone() ||
                BossTickets > 0)
            {
                if (CurrentState != JourneyStates.TravelToBoss)
                {
                    Instance.Player.AddStats(ActorStatistics.Items.BossTries, 1);
                    StatEngine.Instance.CallTheBoss();
                    SetState(JourneyStates.TravelToBoss);
                }
            }
        }

        /// <summary>
        /// SlotID indexes Player.Abilities directly and must be in range. Damage comes from the
        /// slot, given the player's current ability power.
        /// </summary>
        public double GetSkillDamage(int SlotID)
        {
            AbilitySlot slot = Player.Abilities[SlotID];

            return slot.GetDamage(Player.CalcAbilityPower());
        }
        
        /// <summary>
        /// Fires only when the slot is ready and the player is not in warp; the return value tells
        /// the caller whether it fired.
        /// </summary>
        public bool ActivateSkill(int SlotID)
        {
            AbilitySlot slot = Player.Abilities[SlotID];

            if(slot.isReady() && Player.Root.GetState() != ShipRoot.ShipStates.InWarp)
            {
                slot.Activation();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs level 21 or higher unless forced. It saves before entering Prestige, so the save
        /// holds the state from before the reset.
        /// </summary>
        public bool StartPrestige(bool ForcePrestige = false)
        {
            if (world.CurrentLevel > 20 || ForcePrestige)
            {
                SaveLoader.Instance.Save();
                SetState(JourneyStates.Prestige);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Buys the first bonus for sale whose id matches and whose price the player's tokens
        /// cover, then stops. An unknown id or too few tokens changes nothing. A successful
        /// purchase spends the tokens, records it, applies the bonus to the player and saves.
        /// </summary>
        public void BuyBonus(int BonusID)
        {
            foreach (BonusData bd in BonusLib.BonusesForSale)
            {
                if (bd.id == BonusID && bd.Price <= Player.Tokens.Get())
                {
                    Player.Tokens.Spend(bd.Price);
                    BonusLib.BuyBonus(bd);
                    Player.AddActorBonus(bd.type, bd.size);
                    SaveLoader.Instance.Save();
                    break;
                }
            }
        }



        public AttackResultDescriptor ApplyDamage(AttackDescriptor desc, IBattleActor true_hit)
        {
            // A hit that takes the HP to zero counts as a kill, not one on an actor already at zero;
            // the reward below is given only when the player lands it on an enemy.
            bool was_alive = true_hit.GetHpPercent() > 0;
            bool dead = true_hit.ApplyDamage(desc.Damage) == 0 && was_alive;
            // Skill hits credit their damage to the ability that caused them.
            if (desc.Type == AttackDescriptor.AttackType.Skill && desc.ability != null)
            {
                desc.ability.AddEffect(desc.Damage);
            }
            bool is_player_as_attacker = desc.Attacker is PlayerActor;
            bool is_enemy_as_target = true_hit is Enemy;
            bool reward = is_enemy_as_target && is_player_as_attacker && dead;

            // Total damage counts the full descriptor damage of every player hit on an enemy,
            // including damage beyond the HP the enemy had left.
            if (is_player_as_attacker && is_enemy_as_target)
            {
                Player.AddStats(ActorStatistics.Items.TotalDamage, desc.Damage);
            }

            if (reward)
            {
                AttackResultDescriptor result = new AttackResultDescriptor();
                Enemy e = true_hit as Enemy;

                // Example: GoldReward 100, MoneyBonus 0.5 and AdditionalMoney 20 give 100 × 1.5 ×
                // 1.2 = 180.
                result.Money = e.GoldReward * (1 + Player.Bonuses.Get(ActorBonuses.BonusTypes.MoneyBonus)) * (1 + BonusRegistry.Instance.GetBonusSize(ItemBonus.BonusTarget.AdditionalMoney) / 100d);
                result.XP = e.XP;
                
                // Before the first prestige, tokens build up in PreTokens instead of being paid
                // out in the result.
                if (Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0)
                    Player.PreTokens.Add(e.TokenReward);
                else
                    result.Tokens = e.TokenReward;
               
                #region MainTargetCheck
                // Killing the main target clears its flag and picks a new one right away, so the
                // next strike has a full-damage target.
                if (e.isMainTarget)
                {
                    e.isMainTarget = false;
                    ChooseNewMainTarget();
                }
                #endregion
                #region BossItem
                if (e.isBoss)
                {
                    // Boss kills on level 1 give no item, but they still count toward
                    // BossesKilled.
                    if (world.CurrentLevel > 1)
                    {
                        result.Item = GenerateBossItem(null);
                    }
                    Player.AddStats(ActorStatistics.Items.BossesKilled, 1);
                }
                else
                {
                }
                #endregion

                Player.AddStats(ActorStatistics.Items.Frags, 1);
                return result;
            }
            return null;
        }

        /// <summary>
        /// With no config given, it pools unlocked generators, shields and weapons; OpenLevel 0
        /// items count only after a prestige. It tracks the one with the highest OpenLevel, keeping
        /// the first found on a tie. Before any prestige that highest one is used; after that, one
        /// is drawn uniformly from the pool. When nothing qualifies the choice is null and no item
        /// is made.
        /// </summary>
        public InventoryItem GenerateBossItem(InventoryItemConfig item_cfg)
        {

            if (item_cfg == null)
            {
                InventoryItemConfig MaxOpenLevelItemCfg = null;
                double CurLevel = Player.TotalStats.Get(ActorStatistics.Items.MaxLevel);
                List<InventoryItemConfig> GenList = new List<InventoryItemConfig>();
                foreach (InventoryItemConfig cfg in inventory_config.Generators)
                {
                    if (cfg.OpenLevel <= CurLevel)
                    {
                        if (cfg.OpenLevel != 0 || Player.TotalStats.Get(ActorStatistics.Items.Prestiges) > 0)
                        {
                            if (MaxOpenLevelItemCfg == null || MaxOpenLevelItemCfg.OpenLevel < cfg.OpenLevel)
                            {
                                MaxOpenLevelItemCfg = cfg;
                            }
                            GenList.Add(cfg);
                        }

                    }
                }

                foreach (InventoryItemConfig cfg in inventory_config.Shields)
                {
                    if (cfg.OpenLevel <= CurLevel)
                    {
                        if (cfg.OpenLevel != 0 || Player.TotalStats.Get(ActorStatistics.Items.Prestiges) > 0)
                        {
                            if (MaxOpenLevelItemCfg == null || MaxOpenLevelItemCfg.OpenLevel < cfg.OpenLevel)
                            {
                                MaxOpenLevelItemCfg = cfg;
                            }
                            GenList.Add(cfg);
                        }

                    }

                }
                foreach (InventoryItemConfig cfg in inventory_config.Weapons)
                {
                    if (cfg.OpenLevel <= CurLevel)
                    {
                        if (cfg.OpenLevel != 0 || Player.TotalStats.Get(ActorStatistics.Items.Prestiges) > 0)
                        {
                            if (MaxOpenLevelItemCfg == null || MaxOpenLevelItemCfg.OpenLevel < cfg.OpenLevel)
                            {
                                MaxOpenLevelItemCfg = cfg;
                            }
                            GenList.Add(cfg);
                        }

                    }

                }
                System.Random rnd = new System.Random();

                // MaxOpenLevelItemCfg is only set alongside an addition to GenList, so this adds
                // null and leads to a null item.
                if (GenList.Count == 0) GenList.Add(MaxOpenLevelItemCfg);

                if (Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0)
                {
                    item_cfg = MaxOpenLevelItemCfg;
                }
                else
                {
                    int r = rnd.Next(GenList.Count);
                    item_cfg = GenList[r];
                }
            }

            // The new item's level comes from the player's highest level for that item type.
            InventoryItem item = item_cfg == null ? null : new InventoryItem(item_cfg.Type, item_cfg, Player.PlayerInventory.GetMaxItemLevel(item_cfg.Type));
            if (item != null)
            {
                SetupItemBonuses(ref item);
            }
            // Grants a pending null element on levels 20, 26, 32 and so on, even when no item was
            // made.
            if (world.CurrentLevel > 19 && world.CurrentLevel % 6 == 2)
            {
                Player.PreNullElements.Add(1);
            }
            return item;
        }

        /// <summary>
        /// Rebuilds the item's bonuses. The state is set to Undiscovered during the rebuild and put
        /// back at the end. Rare level 3 adds the unique bonus at size 0. Up to min(RareLevel, 2)
        /// distinct common bonuses are then drawn with equal weight; the draw stops early with a
        /// warning when none are left.
        /// </summary>
        public void SetupItemBonuses(ref InventoryItem item, int level_offset = 0)
        {
            InventoryItem.States prev = item.State;
            item.SetState(InventoryItem.States.Undiscovered);
            item.DropBonuses();
            List<ItemBonusDesc> Generators = new List<ItemBonusDesc>();
            if (item.Desc.value.RareLevel == 3)
            {
                ItemBonus bonus1 = new ItemBonus(item.Desc.value.UniqueBonus, 0);
                item.Bonuses.Add(bonus1);
            }

            for (int i = 0; i < item.Desc.value.RareLevel && i < 2; i++)
            {
                if (i == 2)
                {
                }
                else
                {
                    RandomWeightPeriodGenerator<ItemBonusDesc> bonusrnd = new RandomWeightPeriodGenerator<ItemBonusDesc>();
                    foreach (ItemBonusDesc v in item.Desc.value.CommonBonuses)
                    {
                        if (!Generators.Contains(v))
                            bonusrnd.Add(1, v);
                    }
                    if (bonusrnd.Count() > 0)
                        Generators.Add(bonusrnd.Rand());
                    else
                    {
                        Debug.LogWarning("Non enough bonuses was setuped for item: " + item.Desc.value.Name + "/" + item.Desc.value.name);
                        break;
                    }
                }
            }
            foreach (ItemBonusDesc v in Generators)
            {

                // The size is scaled by log base 15 of (level + offset + 14): level 1 gives a
                // factor of 1, and level 211 gives log15(225) = 2. The cast to int drops the
                // fraction.
                float bsize = Random.Range(v.BonusSizeMin1, v.BonusSizeMax300);
                bsize = bsize * Mathf.Log(world.CurrentLevel + level_offset + 14, 15);
                ItemBonus bn_desc = new ItemBonus(v, (int)bsize);
                item.Bonuses.Add(bn_desc);
            }
            item.SetState(prev);
        }

        /// <summary>
        /// In Battle it clears every flag and marks the first living enemy in list order. In
        /// BossFight the boss becomes the target. Other states leave the flags alone, yet
        /// MainTargetChanged is raised in every case.
        /// </summary>
        private void ChooseNewMainTarget()
        {

            switch (CurrentState)
            {
                case JourneyStates.Battle:
                    {

                        for (int i = 0; i < world.GetCurrentLevel().Enemies.Count; i++)
                        {
                            world.GetCurrentLevel().Enemies[i].isMainTarget = false;
                        }

                        for (int i = 0; i < world.GetCurrentLevel().Enemies.Count; i++)
                        {
                            if (world.GetCurrentLevel().Enemies[i].isAlive())
                            {
                                world.GetCurrentLevel().Enemies[i].isMainTarget = true;
                                break;
                            }
                        }

                        break;
                    }
                case JourneyStates.BossFight:
                    {
                        for (int i = 0; i < world.GetCurrentLevel().Enemies.Count; i++)
                        {
                            world.GetCurrentLevel().Enemies[i].isMainTarget = false;
                        }
                        world.GetCurrentLevel().Boss.isMainTarget = true;
                        break;
                    }
            }
            dispatcher.Invoke((int)Engine.EventTypes.MainTargetChanged);
        }

        /// <summary>
        /// A living target that is not already main takes the flag from the first living enemy that
        /// held it. The change event is raised even when the request was ignored.
        /// </summary>
        public void ChangeMainTarget(Enemy new_main_target)
        {
            if (new_main_target.isAlive() && !new_main_target.isMainTarget)
            {
                for (int i = 0; i < world.GetCurrentLevel().Enemies.Count; i++)
                {
                    Enemy v = world.GetCurrentLevel().Enemies[i];
                    if (v.isAlive() && v.isMainTarget)
                    {
                        v.isMainTarget = false;
                        break;
                    }
                }
                new_main_target.isMainTarget = true;

            }
            dispatcher.Invoke((int)Engine.EventTypes.MainTargetChanged);
        }

        /// <summary>
        /// Ad chest timing and state; it is saved, and restored unlocked on load.
        /// </summary>
        public ADSInfo ADS_INFO = new ADSInfo();

        RandomWeightPeriodGenerator<ADSInfo.ChestType> ads_chest_rnd_weight = new RandomWeightPeriodGenerator<ADSInfo.ChestType>();


        /// <summary>
        /// Stores the time waited since the last chest, the level and time of this one, and the
        /// drawn chest type. The lock blocks further spawns until it is cleared.
        /// </summary>
        void SetupAdsChest()
        {
            ADS_INFO.WaitTime = TotalTimeInGame - ADS_INFO.LastTime;
            ADS_INFO.LastLevel = world.CurrentLevel;
            ADS_INFO.LastTime = TotalTimeInGame;
            ADS_INFO.ChestLocked = true;
            ADS_INFO.LastChest = ads_chest_rnd_weight.Rand();
        }

        /// <summary>
        /// Each call rolls again, so the caller's polling rate affects how often chests appear. It
        /// needs: a ready ad, Battle, no lock, progress of 21 or more when still on the last
        /// chest's level, at least 8 levels run, the player not stronger than the nearest boss, and
        /// 180 seconds since the last chest.
        /// </summary>
        public bool isAdsChestSpawn()
        {
            if (!ads_manager.Instance.isReady) return false;
            if (CurrentState != JourneyStates.Battle || ADS_INFO.ChestLocked) return false;

            if (ADS_INFO.LastLevel == world.CurrentLevel && world.GetCurrentLevel().Progress < 21) return false;

            if (Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) < 8) return false;

            if (Player.GetStrenghtAuto() > Engine.Instance.world.GetNearestBossLevel().GetData().BossStrenght) return false;

            float wait_time = TotalTimeInGame - ADS_INFO.LastTime;

            float minutes_to_maximum = 3;

            float min_min = 3;

            if (wait_time < min_min * 60) return false; //Minimal delay between ADS Chests

            float prob_min = 0.05f;
            // The chance grows by 0.25 every three minutes of waiting: after 360 s it is 0.05 +
            // 0.5 = 0.55. Progress above 20 doubles it to 1.1, so the chest always spawns.
            float prob_max = prob_min + wait_time / (60 * minutes_to_maximum) * (0.25f);

            if (world.GetCurrentLevel().Progress > 20) prob_max = prob_max * 2;

            // The first run after the first prestige gets five times the chance on level 15.
            if (Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 1 && world.CurrentLevel == 15) prob_max = prob_max * 5;

            if (UnityEngine.Random.value < prob_max)
            {
                SetupAdsChest();
                return true;
            }

            return false;
        }



        /// <summary>
        /// Each part writes into the same save object. PurchasesCache is assigned by reference, not
        /// copied.
        /// </summary>
        public void SaveAll(ref SaveDesc save)
        {
            world.Save(ref save);
            save.TotalTimeInGame = TotalTimeInGame;
            save.ADS_INFO = ADS_INFO;
            BonusLib.Save(ref save);
            Achievements.Save(ref save);
            save.PurchasesCache = PurchasesCache;
            Player.Save(ref save);
        }

        public void LoadAll(SaveDesc save)
        {
            TotalTimeInGame = save.TotalTimeInGame;
            // The bonus library is loaded before the player, so the loaded stats replace what
            // replaying the bought bonuses counts, and before the offline damage, which depends
            // on the loaded auto DPS.
            BonusLib.Load(save, Player);
            Player.Load(save);
            Achievements.Load(save);
            PurchasesCache = save.PurchasesCache;
            // A save time later than the current UTC time makes the span negative; the result then
            // falls under 1 and is cleared to zero.
            TimeSpan time_since_save = DateTime.UtcNow.Subtract(save.SaveTime);
            // Offline damage is 1% of auto DPS per second away: 200 DPS for 3600 s gives 7200. The
            // world receives it together with the MoneyOffline bonus.
            double free_dmg = Player.GetAutoDPS() * time_since_save.TotalSeconds * 0.01;
            if (free_dmg < 1)
            {
                free_dmg = 0;
            }
            world.Load(save, free_dmg, Player.Bonuses.Get(ActorBonuses.BonusTypes.MoneyOffline));
            ADS_INFO = save.ADS_INFO;
            // Loading always unlocks the ad chest, whatever the saved state was.
            ADS_INFO.ChestLocked = false;
            dispatcher.Invoke((int)EventTypes.EngineLoadFinished);
        }
    }

    //-------------------------------------------------------------------------ENGINE

    public class EngineEvent : UnityEvent<int>
    {
    }
    /// <summary>
    /// Event carrying a whole attack descriptor, exposed on every engine actor as AttackDispatcher.
    /// </summary>
    public class AttackEvent : UnityEvent<AttackDescriptor>
    {

    }

    /// <summary>
    /// Serializable save form of an escort ship. The ship description is stored by name and
    /// resolved again on load.
    /// </summary>
    [Serializable]
    public class EscortShipSaveDesc
    {
        public EscortShip.States CurrentState;
        public string ShipDescID;
        public int Level;
        public int Blueprints;
    }

    /// <summary>
    /// A companion ship that goes Closed, then Opend at level 1, then InFleet. It holds one bonus
    /// per description bonus at maximum size, and registers the first Level of them with
    /// BonusRegistry.
    /// </summary>
    [Serializable]
    public class EscortShip
    {
        public enum EventTypes
        {
            Upgrade, FleetStateChange
        }

        public enum States { Closed, Opend, InFleet }

        public States CurrentState;
        public EscortShipDesc ShipDescID;
        public int Level;
        public int Blueprints;
        public List<ItemBonus> Bonuses = new List<ItemBonus>();

        /// <summary>
        /// Runtime-only fields are left out of JSON serialization.
        /// </summary>
        [JsonIgnore]
        public EngineEvent dispatcher = new EngineEvent();

        [JsonIgnore]
        public ME_EscortShipsFollow Ship;

        /// <summary>
        /// Bonuses are built once here; a later change of description does not rebuild them.
        /// </summary>
        public EscortShip(EscortShipDesc desc)
        {
            ShipDescID = desc;
            foreach(var b in desc.Bonuses)
            {
                Bonuses.Add(new ItemBonus(b, (int)b.BonusSizeMax300));
            }
        }

        public EscortShipSaveDesc GetSaveDesc()
        {
            // Only state, blueprints, level and the description's name are kept; bonuses and the
            // spawned ship are rebuilt on load.
            return new EscortShipSaveDesc() { CurrentState = CurrentState, Blueprints = Blueprints, Level = Level, ShipDescID = ShipDescID.name };
        }

        /// <summary>
        /// A save desc for another ship is ignored. A match restores the fields, re-registers
        /// bonuses for the loaded level and spawns or removes the fleet ship.
        /// </summary>
        public void LoadFromSaveDesc(EscortShipSaveDesc desc)
        {
            if (ShipDescID.name == desc.ShipDescID)
            {
                CurrentState = desc.CurrentState;
                Blueprints = desc.Blueprints;
                Level = desc.Level;
                ShipDescID = GameConfig.Instance.GetEscortShipDesc(desc.ShipDescID);
                UpdateBonuses();
                UpdateFleetShip();
            }
        }

        /// <summary>
        /// Removes every bonus from the registry, including ones the current level never added.
        /// </summary>
        void DropBonuses()
        {
            foreach(var b in Bonuses)
            {
                BonusRegistry.Instance.RemoveBonus(b);
            }
        }

        /// <summary>
        /// Level must not exceed the bonus count, or indexing fails. Level 3 registers bonuses 0, 1
        /// and 2.
        /// </summary>
        void ApplyBonuses()
        {
            for (int i = 0; i < Level; i++ )
            {
                BonusRegistry.Instance.AddBonus(Bonuses[i]);
            }
        }

        /// <summary>
        /// Dropping first keeps a bonus from being registered twice when the level changes.
        /// </summary>
        void UpdateBonuses()
        {
            DropBonuses();
            ApplyBonuses();
        }

        /// <summary>
        /// Blueprint price of the next level: 10 at level 0, 50 at level 4.
        /// </summary>
        public int GetUpgradePrice()
        {
            return (Level+1) * 10;
        }

        /// <summary>
        /// At most one upgrade per call. Example: level 0 with 5 stored, adding 30 gives 35, pays
        /// 10, leaves 25 and reaches level 1; the next price of 20 waits for another call. From
        /// level 5 on, blueprints are dropped.
        /// </summary>
        public void AddBlueprints(int value)
        {
            if(Level < 5)
            {
                Blueprints += value;
                if(Blueprints >= GetUpgradePrice())
                {
                    Blueprints -= GetUpgradePrice();
                    Upgrade();
                }
            }
        }

        /// <summary>
        /// Has no cap of its own. The first level opens the ship, and listeners get Upgrade after
        /// the bonuses are re-registered.
        /// </summary>
        public void Upgrade()
        {
            ++Level;
            if (Level == 1) CurrentState = States.Opend;
            UpdateBonuses();
            dispatcher.Invoke((int)EventTypes.Upgrade);
        }

        /// <summary>
        /// Spawns and attaches the fleet ship before listeners hear of the change.
        /// </summary>
        public void AddToFleet()
        {
            CurrentState = States.InFleet;
            UpdateFleetShip();
            dispatcher.Invoke((int)EventTypes.FleetStateChange);
        }

        /// <summary>
        /// Returns the ship to Opend, not Closed, and removes its spawned object.
        /// </summary>
        public void RemoveFromFleet()
        {
            CurrentState = States.Opend;
            UpdateFleetShip();
            dispatcher.Invoke((int)EventTypes.FleetStateChange);
        }

        // A ship in the fleet flies with the player's ship; it leaves when it leaves the fleet.
        void UpdateFleetShip()
        {
            // Needs Engine.Instance and its player ship. The two null checks make repeat calls do
            // nothing: a ship is spawned only when missing, and returned to the pool only when
            // present.
            ShipRoot player = Engine.Instance.Player.GetShipRoot();
            if (CurrentState == States.InFleet && Ship == null)
            {
                Ship = FastPoolManager.GetPool(ShipDescID.ShipPrefab).FastInstantiate(player.transform.position, player.transform.rotation, SceneRoot.Instance.Ships).GetComponent<ME_EscortShipsFollow>();
                player.AttachEscortShip(Ship);
            }
            else if (CurrentState != States.InFleet && Ship != null)
            {
                player.DetachEscortShip(Ship);
                FastPoolManager.GetPool(ShipDescID.ShipPrefab).FastDestroy(Ship.gameObject);
                Ship = null;
            }
        }

        

    }

    /// <summary>
    /// Common base for engine objects: a ship root and two event dispatchers, all left out of JSON.
    /// </summary>
    public class GLEBase
    {
        [JsonIgnore]
        public ShipRoot Root;

        [JsonIgnore]
        public EngineEvent dispatcher = new EngineEvent();

        [JsonIgnore]
        public AttackEvent AttackDispatcher = new AttackEvent();
    }
}
