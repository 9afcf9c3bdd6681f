/*
 * Timed state machine for one ability slot, driven by Time.time: Closed opens to Ready when an
 * ability is set, Activation moves Ready to Active, and Update moves Active to Cooldown and
 * Cooldown back to Ready once each timer runs out. Every state change goes through SetState, which
 * runs ExitState while the old state is still current, then assigns the new one, then runs
 * EnterState, and each step raises dispatcher events. Effect collects what the ability did during
 * an activation. It is sent to StatEngine when Cooldown ends or when the ability is replaced while
 * Active.
 */
using UnityEngine;

namespace GameLogicEngine
{
    public class AbilitySlot : GLEBase
    {
        public enum AbilityStates { Closed = 0, Ready, Active, Cooldown }
        public enum EventTypes { Activated, Ready, Cooldown, Open, Updated, Reseted }

        public int SlotID;
        public AbilityStates CurrentState;
        float StartStateTime;
        float EndStateTime;
        /// <summary>
        /// Summed by AddEffect; set back to 0 when Active is entered and in SetDesc(string).
        /// </summary>
        double Effect = 0;
        bool isPlayer;

        public AbilityDescBridge WorkAbility;

        public AbilitySlot(int slot_id, bool is_player)
        {
            SlotID = slot_id;
            isPlayer = is_player;
        }

        public int UpgradesLevel
        {
            get
            {
                // An empty slot reports level 0.
                return WorkAbility == null ? 0 : WorkAbility.value.GetLevel();
            }
        }

        public void SetDesc(AbilityDesc ability)
        {
            // Unlike the string overload, this one neither sends the pending Effect to StatEngine
            // nor clears it.
            WorkAbility = new AbilityDescBridge( ability.name );

            // The first ability assigned opens the slot: ExitState raises Open, then EnterState
            // raises Ready.
            if (CurrentState == AbilityStates.Closed)
                SetState(AbilityStates.Ready);

            dispatcher.Invoke((int)EventTypes.Updated);
        }

        void SaveStat()
        {
            if (StatEngine.Instance == null || WorkAbility == null || WorkAbility.value == null || Engine.Instance == null || Engine.Instance.Player == null)
                return;

            if (isPlayer)
            {
                // The player's row carries the ability power, the effect and the effect per unit
                // of power, for example power 200 and effect 1000 give 5.
                StatEngine.Instance.AbilityActivation("Ability:" + WorkAbility.value.ID.ToString(), Engine.Instance.Player.CalcAbilityPower(), Effect, Effect / Engine.Instance.Player.CalcAbilityPower());
            }
            else
            {
                // For a boss the power is derived by dividing the effect by the ability's strength
                // modifier, so the ratio sent is fixed at 1.0.
                StatEngine.Instance.AbilityActivation("BossAbility:" + WorkAbility.value.ID.ToString(), Effect / WorkAbility.value.AbilityStrenghtModif, Effect, 1.0);
            }

            
        }

        public void AddEffect(double eff)
        {
            Effect += eff;
        }

        public static int CalcLevel(AbilityDesc ability, PlayerLevelUpConfig LevelUPs)
        {
            int level = 0;
            // Counts the level-up rewards from level 2 through the player's current level that
            // upgrade this ability; at player level 5 it checks levels 2, 3, 4 and 5. Needs
            // Engine.Instance.Player to be set.
            for (int i = 2; i <= Engine.Instance.Player.GetPlayerLevel(); i++)
            {
                LevelUpReward reward = LevelUPs.GetPrize(i);
                if (reward.type == LevelUpReward.PrizeType.AbilityUpgrade &&
                    reward.prize == ability.ID)
                    ++level;
            }
            return level;
        }

        public void SetDesc(string abilityID)
        {
            // The running activation is reported before Effect is cleared, so its effect still
            // reaches the stats.
            if(CurrentState == AbilityStates.Active)
                SaveStat();

            Effect = 0;
            WorkAbility = new AbilityDescBridge( abilityID );
           
            if (CurrentState == AbilityStates.Closed)
               SetState(AbilityStates.Ready);

            dispatcher.Invoke((int) EventTypes.Updated);
        }


        void EnterState(AbilityStates oldState)
        {
            StartStateTime = Time.time;
            switch (CurrentState)
            {
                case AbilityStates.Active:
                    // Entering Active or Cooldown reads the durations from WorkAbility, so an
                    // ability must be set first.
                    EndStateTime = StartStateTime + WorkAbility.value.ActivationDuration;
                    dispatcher.Invoke((int)EventTypes.Activated);
                    Effect = 0; //Обнуляем эффект
                    break;
                case AbilityStates.Cooldown:
                    EndStateTime = StartStateTime + WorkAbility.value.CooldownDuration;
                    dispatcher.Invoke((int)EventTypes.Cooldown);
                    break;
                case AbilityStates.Ready:
                {
                    // Ready is reached from Cooldown in normal play. Active -> Ready only happens
                    // through Reset, so it raises Reseted; every other path raises Ready.
                    if (oldState == AbilityStates.Active)
                        dispatcher.Invoke((int)EventTypes.Reseted);
                    else
                        dispatcher.Invoke((int)EventTypes.Ready);
                }
                    break;
            }
        }

        void ExitState(AbilityStates newState)
        {
            // CurrentState still holds the state being left here, because SetState assigns the new
            // state only after this call.
            switch (CurrentState)
            {
                case AbilityStates.Closed:
                    dispatcher.Invoke((int)EventTypes.Open);
                    break;
                case AbilityStates.Cooldown:
                    // Leaving Cooldown closes one full activation cycle, so its total effect is
                    // reported at this point.
                    SaveStat();
                    break;
                default:
                    break;
            }
        }

        public void SetState(AbilityStates newState)
        {
            // The old state is kept so EnterState can tell a reset out of Active from a normal
            // return to Ready.
            var old = CurrentState;
            ExitState(newState);
            CurrentState = newState;
            EnterState(old);
        }

        public bool isReady()
        {
            return CurrentState == AbilityStates.Ready;
        }

        public float TimeToReady()
        {
            return EndStateTime - Time.time;
        }

        public void Update()
        {
            if (CurrentState != AbilityStates.Ready)
            {
                // A positive value is how far the current time has run past the end of the state.
                float remain_time = Time.time - EndStateTime;
                if (remain_time > 0.0f)
                {
                    // Only one transition happens per call: a slot in Cooldown reaches Ready, and
                    // one in Active reaches Cooldown.
                    if (CurrentState == AbilityStates.Cooldown)
                        SetState(AbilityStates.Ready);
                    if (CurrentState == AbilityStates.Active)
                        SetState(AbilityStates.Cooldown);
                    // Both times are moved back by the overshoot so the next state counts from
                    // when the old one actually ended; for example, Active ending at 10.0 but seen
                    // at 10.2 starts Cooldown at 10.0.
                    StartStateTime -= remain_time;
                    EndStateTime -= remain_time;
                }
            }
        }

        public bool Activation()
        {
            if (isReady())
            {
                SetState(AbilityStates.Active);
                return true;
            }

            return false;
        }

        public float GetTimeToEndOfState()
        {
            var t = EndStateTime - Time.time;
            // Returns -1 once the state's end time has passed.
            return t > 0.0f ? t : -1.0f;
        }

        public float GetPersentOfCooldown()
        {
            float persent = 0.0f;
            switch (CurrentState)
            {
                case AbilityStates.Ready:
                    persent = 0.0f;
                    break;
                case AbilityStates.Active:
                    persent = 1.0f;
                    break;
                case AbilityStates.Cooldown:
                    // Fraction of the cooldown already elapsed: start 10, end 20 and now 15 give 1
                    // - 5/10 = 0.5. Closed falls through and gives 0.
                    persent = 1.0f - (EndStateTime - Time.time) / (EndStateTime - StartStateTime);
                    break;
            }
            return persent;
        }

        public void Reset()
        {
            // From Active this raises Reseted; from Cooldown it reports the effect through
            // ExitState and raises Ready.
            if (CurrentState != AbilityStates.Closed)
                SetState(AbilityStates.Ready);
        }

        public double GetDamage(double AbilityStrenght)
        {
            // Rounded down: strength 150 with modifier 1.5 gives 225.
            return System.Math.Floor(AbilityStrenght * WorkAbility.value.AbilityStrenghtModif);
        }
    }
}
