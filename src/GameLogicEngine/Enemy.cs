/*
 * Pooled enemy battle actor. The constructor or Init stores base damage and HP, and InitRole then
 * derives live HP and per-shot damage from them through coefficients. Atack returns damage with a
 * random spread of up to three percent and stamps the time, which isReadyToDamage uses to pace
 * shots by RateOfFire. HP moves through SetHP, AddHP and ApplyDamage; reaching zero calls Die,
 * which raises Died on the inherited dispatcher, while Despawn raises its own event.
 */
using System;
using UnityEngine;

namespace GameLogicEngine
{
    public class Enemy : GLEBase, IBattleActor, ICBOPoolObject
    {
        /// <summary>
        /// Unity Time.time of the last Atack or initialisation; the start of the current fire
        /// interval.
        /// </summary>
        private float LastAttackTime;
        // Damage and HP as given to the constructor or Init, so InitRole scales them once however
        // often a ship is initialised (the boss on each fight).
        private double BaseDamage;
        private double BaseHP;
        public bool isBoss;

        public double XP;
        public double AbilityPower;
        public double AbilityDPS;
        /// <summary>
        /// Reinit leaves isNew, AbilityPower, AbilityDPS and the base values untouched; Init sets
        /// them again.
        /// </summary>
        public bool isNew;

        /// <summary>
        /// This constructor stores the ability value in AbilityDPS, which boss abilities read, and
        /// in AbilityPower, which CalcAbilityPower returns, as Init does.
        /// </summary>
        public Enemy(double dmg, double hp, double ability, float rof, double gold_reward, double tokens_reward, double xp)
        {
            Damage = dmg;
            MaxHP = hp;
            BaseDamage = dmg;
            BaseHP = hp;
            AbilityDPS = ability;
            AbilityPower = ability;
            CurrentHP = hp;
            RateOfFire = rof;
            LastAttackTime = Time.time;
            GoldReward = gold_reward;
            TokenReward = tokens_reward;
            isMainTarget = false;
            XP = xp;
            isBoss = false;
            isNew = true;
        }

        public Enemy()
        {
        }

        public double Damage { get; set; }
        public double MaxHP { get; set; }
        public double CurrentHP { get; set; }
        public float RateOfFire { get; set; }
        public double GoldReward { get; set; }
        public double TokenReward { get; set; }
        public bool isMainTarget { get; set; }

        /// <summary>
        /// One shared enemy pool; 50 is passed to the CBOPool constructor.
        /// </summary>
        public static CBOPool<Enemy> itsPool = new CBOPool<Enemy>(50);

        /// <summary>
        /// Sets AbilityPower only; AbilityDPS keeps whatever value it held.
        /// </summary>
        public void Init(double dmg, double hp, double ability, float rof, double gold_reward, double tokens_reward, double xp)
        {
            Damage = dmg;
            MaxHP = hp;
            BaseDamage = dmg;
            BaseHP = hp;
            AbilityPower = ability;
            CurrentHP = hp;
            RateOfFire = rof;
            LastAttackTime = Time.time;
            GoldReward = gold_reward;
            TokenReward = tokens_reward;
            isMainTarget = false;
            XP = xp;
            isBoss = false;
            isNew = true;
        }

        /// <summary>
        /// Example: BaseHP 100 and HealthCoef 2 give MaxHP and CurrentHP 200; BaseDamage 10,
        /// ActionCoef 1.5, BehaviourActionCoef 2 and RoF 4 give 10 × 1.5 × 2 / 4 = 7.5 per shot.
        /// </summary>
        public void InitRole(float HealthCoef, float ActionCoef, float BehaviourActionCoef, float RoF)
        {
            MaxHP = BaseHP * HealthCoef;
            CurrentHP = MaxHP;
            Damage = BaseDamage * ActionCoef;
            Damage *= BehaviourActionCoef;
            // Dividing by shots per second keeps damage per second at BaseDamage times both
            // coefficients, whatever the rate.
            Damage /= RoF;
            RateOfFire = RoF;
        }

        public void Reinit()
        {
            Damage = 0;
            MaxHP = 0;
            CurrentHP = 0;
            RateOfFire = 0;
            LastAttackTime = Time.time;
            GoldReward = 0;
            TokenReward = 0;
            isMainTarget = false;
            XP = 0;
            isBoss = false;
        }

        public double Atack()
        {
            double dmg = Damage;
            // The float Range includes both ends, so the offset is at most plus or minus 3% of
            // Damage; Damage 100 with rand −0.5 yields 98.5.
            double rand = UnityEngine.Random.Range(-1f, 1f);
            rand = rand * dmg * 0.03;

            // Both branches amount to adding rand.
            if (rand >= 0)
            {
                dmg += rand;
            }
            else
            {
                dmg -= Math.Abs(rand);
            }
            // Restarting the interval makes isReadyToDamage wait 1 / RateOfFire seconds before the
            // next shot.
            LastAttackTime = Time.time;
            return dmg;
        }

        public double GetStrenghtAuto()
        {
            // Shots per second times per-shot damage, floored, then times MaxHP: RateOfFire 4,
            // Damage 7.5 and MaxHP 200 give 30 × 200 = 6000; a product of 4.5 floors to 4.
            double Strenght = Math.Floor(RateOfFire * Damage);
            return Strenght * MaxHP;
        }

        public double GetStrenghtMatual()
        {
            return GetStrenghtAuto();
        }

        public double GetHP()
        {
            return CurrentHP;
        }

        public void AddHP(double hp)
        {
            CurrentHP += hp;
            // Capped at MaxHP; a negative amount lowers HP but never calls Die.
            if (CurrentHP > this.GetMaxHP())
                CurrentHP = this.GetMaxHP();
        }

        public bool isReadyToDamage()
        {
            float time = Time.time;
            // RateOfFire 4 gives a 0.25 s interval; 0 gives an infinite one, so the enemy is never
            // ready. The comparison is strict, so the exact boundary time is not ready.
            float attack_time = 1f / RateOfFire;
            float next_attack_time = LastAttackTime + attack_time;
            bool results = time > next_attack_time;
            return results;
        }


        public void SetHP(double hp)
        {
            CurrentHP = hp;
            // Unlike ApplyDamage, each call with HP of 0 or less calls Die again and raises Died
            // each time.
            if (!isAlive())
            {
                Die();
            }
        }

        public bool isAlive()
        {
            return CurrentHP > 0;
        }

        public float GetHpPercent()
        {
            return (float)(CurrentHP / MaxHP);
        }

        public void Die()
        {
            CurrentHP = 0;
            // The event id goes out as an int on the dispatcher inherited from GLEBase.
            dispatcher.Invoke((int)EventTypes.Died);
        }

        /// <summary>
        /// Damage equal to remaining HP kills. Died is raised once, by the hit that kills; a hit on
        /// an enemy already at 0 HP changes nothing.
        /// </summary>
        public double ApplyDamage(double damage)
        {
            // HP 50 and damage 20 leave 30; damage 50 or 80 takes the second branch to 0.
            if (CurrentHP > damage)
            {
                CurrentHP -= damage;
            }
            else if (CurrentHP > 0)
            {
                CurrentHP = 0;
                Die();
            }
            return CurrentHP;
        }

        public void PrepareForFight()
        {
            // With MaxHP of 0 or less this refill calls Die.
            SetHP(MaxHP);
            // Called only to stamp LastAttackTime; the damage it returns is dropped, so the first
            // shot waits a full interval.
            Atack();
            isMainTarget = false;
        }

        public void AttackInit(AttackDescriptor desc)
        {
            AttackDispatcher.Invoke(desc);
        }

        public void Despawn()
        {
            // HP goes to zero without Died; listeners receive Despawn instead.
            CurrentHP = 0;
            dispatcher.Invoke((int)EventTypes.Despawn);
        }

        public double GetSkillDamage(int SkillSlotID)
        {
            // Enemies report no skill damage for any slot.
            return 0;
        }

        public ShipRoot GetShipRoot()
        {
            return Root;
        }

        public double GetMaxHP()
        {
            return MaxHP;
        }

        /// <summary>
        /// Explicit implementation, since the field has the method's name; it returns the field.
        /// </summary>
        bool IBattleActor.isBoss()
        {
            return isBoss;
        }

        public double CalcAbilityPower()
        {
            return AbilityPower;
        }

        public bool MainTarget()
        {
            return isMainTarget;
        }

        /// <summary>
        /// Cast to int for the dispatcher; this class raises Died and Despawn only.
        /// </summary>
        public enum EventTypes
        {
            Damaged,
            Died,
            Despawn
        }

    }
}
