/*
 * Carries one level's balance figures as public serializable fields: economy, player stats, enemy
 * group and boss values, plus a Flags string.
 */
using System;

namespace GameLogicEngine
{
    [Serializable]
    public class LevelData
    {
        public int Level;
        public int BonusID;
        public double RewenueBase;
        public double LevelRewenue;
        public double TotalMoneyOnLevelEnter;
        public double AttackLevel;
        public double DefenceLevel;
        public double AbilityLevel;
        public double Damage;
        public double HP;
        public double TotalXP;
        public double AbilityStrenght;
        public double PlayerStrenghtAuto;
        public double PlayerStrenghtManual;
        public double BossStrenght;
        public double GroupStrenght;
        public int GroupSize;
        public double SingleEnemyPower;
        public double SingleEnemyDPS;
        public double SingleEnemyHP;
        public double SingleEnemyEXP;
        public string Flags;
        public double BossHP;
        public double BossDPS;
        public double BossEXP;
        public double BossAbilityPower;
        public double BossAbilityDPS;
        public double BossTokenReward;
        public double TotalBossTokenReward;
        public double PlayerHitPointsBonus;

        /// <summary>
        /// Joins 25 of the 30 fields with semicolons, with no trailing separator. The order differs
        /// from the declarations, since RewenueBase follows Flags. SingleEnemyEXP, BossEXP,
        /// BossAbilityPower, BossAbilityDPS and PlayerHitPointsBonus are not written. Numbers use
        /// the current culture's default formatting.
        /// </summary>
        public override string ToString()
        {
            return String.Empty 
                + Level + ";"
                + BonusID + ";"
                + LevelRewenue + ";"
                + TotalMoneyOnLevelEnter + ";"
                + AttackLevel + ";"
                + DefenceLevel + ";"
                + AbilityLevel + ";"
                + Damage + ";"
                + HP + ";"
                + TotalXP + ";"
                + AbilityStrenght + ";"
                + PlayerStrenghtAuto + ";"
                + PlayerStrenghtManual + ";"
                + BossStrenght + ";"
                + GroupStrenght + ";"
                + GroupSize + ";"
                + SingleEnemyPower + ";"
                + SingleEnemyDPS + ";"
                + SingleEnemyHP + ";"
                + Flags + ";"
                + RewenueBase + ";"
                + BossHP + ";"
                + BossDPS + ";"
                + BossTokenReward + ";"
                + TotalBossTokenReward;
        }
    }
}
