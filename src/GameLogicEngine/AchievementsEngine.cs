/*
 * Holds the game's fixed list of 14 achievements, one per tracked statistic, with three ascending
 * goals each. It also keeps, per statistic, the tier levels recorded as received. Update forwards
 * to each achievement in list order. Save writes each achievement's tier and the received map into
 * a SaveDesc. Load takes that map back and hands every saved entry to the achievements, making
 * sure each one has a received list first.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace GameLogicEngine
{
    public class AchievementsEngine
    {
        /// <summary>
        /// List order is the order in which Update checks achievements and Save writes them.
        /// </summary>
        public List<Achievement> Achievements = new List<Achievement>();
        /// <summary>
        /// Maps a statistic to the tier levels whose notification has been recorded;
        /// Achievement.Load pushes the notification again for any reached tier missing from its
        /// list.
        /// </summary>
        public Dictionary<ActorStatistics.Items, List<int>> ReceivedAchievements = new Dictionary<ActorStatistics.Items, List<int>>();

        public AchievementsEngine()
        {
            // Each goal array holds three rising thresholds, one per tier, read by index from the
            // tier number.
            Achievements.Add(new Achievement(ActorStatistics.Items.ChestOpend,
                new double[] {10, 30, 100},
                ScriptLocalization.Achievements.ChestOpendTitle,
                ScriptLocalization.Achievements.ChestOpendDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.Frags,
                new double[] { 30, 100, 300 },
                ScriptLocalization.Achievements.FragsTitle,
                ScriptLocalization.Achievements.FragsDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.BossesKilled,
                new double[] { 3, 30, 300 },
                ScriptLocalization.Achievements.BossesKilledTitle,
                ScriptLocalization.Achievements.BossesKilledDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.InventoryItemsOpend,
                new double[] { 5, 25, 200 },
                ScriptLocalization.Achievements.InventoryItemsOpendTitle,
                ScriptLocalization.Achievements.InventoryItemsOpendDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.InventoryItemsUpgraded,
                new double[] { 5, 50, 500 },
                ScriptLocalization.Achievements.InventoryItemsUpgradeTitle,
                ScriptLocalization.Achievements.InventoryItemsUpgradeDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.LevelsRun,
                new double[] { 5, 30, 300 },
                ScriptLocalization.Achievements.LevelsRunTitle,
                ScriptLocalization.Achievements.LevelsRunDesc
                ));

            // Money goals grow by a factor of 1000 from tier to tier.
            Achievements.Add(new Achievement(ActorStatistics.Items.MoneyCollect,
                new double[] { 150, 150000, 150000000 },
                ScriptLocalization.Achievements.MoneyCollectTitle,
                ScriptLocalization.Achievements.MoneyCollectDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.Prestiges,
                new double[] { 2, 10, 20 },
                ScriptLocalization.Achievements.PrestigesTitle,
                ScriptLocalization.Achievements.PrestigesDesc
                ));

            // Damage goals go from ten thousand to ten million to one hundred million.
            Achievements.Add(new Achievement(ActorStatistics.Items.TotalDamage,
                new double[] { 10000, 10000000, 100000000 },
                ScriptLocalization.Achievements.TotalDamageTitle,
                ScriptLocalization.Achievements.TotalDamageDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.TokensGained,
                new double[] { 50, 5000, 5000000 },
                ScriptLocalization.Achievements.TokensGainedTitle,
                ScriptLocalization.Achievements.TokensGainedDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.OfficerMedals,
                new double[] { 3, 9, 30 },
                ScriptLocalization.Achievements.OfficerMedalsTitle,
                ScriptLocalization.Achievements.OfficerMedalsDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.RareItemsFounded,
                new double[] { 1, 5, 50 },
                ScriptLocalization.Achievements.RareItemsFoundedTitle,
                ScriptLocalization.Achievements.RareItemsFoundedDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.TechnologiesBought,
                new double[] { 10, 100, 500 },
                ScriptLocalization.Achievements.TechnologiesBoughtTitle,
                ScriptLocalization.Achievements.TechnologiesBoughtDesc
                ));

            Achievements.Add(new Achievement(ActorStatistics.Items.WracksGained, 
                new double[] { 100, 500, 5000 },
                ScriptLocalization.Achievements.WracksGainedTitle,
                ScriptLocalization.Achievements.WracksGainedDesc
                ));
        }

        public Achievement GetAchievement(ActorStatistics.Items item)
        {
            // Linear search that returns the first match; each statistic is used by only one
            // achievement in this list.
            for (int i = 0; i < Achievements.Count; ++i)
            {
                if (Achievements[i].WhatToHandle == item)
                    return Achievements[i];
            }
            Debug.LogError("Ask for incorrect achievemnt: " + item.ToString());
            // Returns null when no achievement follows the statistic, so callers must check the
            // result.
            return null;
        }

        public void RegisterAchievementReceive(ActorStatistics.Items type, int level)
        {
            // The list is created on first use; the same level can be added more than once, since
            // nothing filters repeats.
            if (!ReceivedAchievements.ContainsKey(type))
                ReceivedAchievements.Add(type, new List<int>());
            ReceivedAchievements[type].Add(level);
        }

        public int GetTotalCount()
        {
            // Three tiers per achievement, so the 14 entries give 42.
            return Achievements.Count * 3;
        }

        public int GetCurrentCount()
        {
            int sum = 0;
            // CurrentLevel is the number of tiers reached, so the sum is the count of earned
            // tiers.
            for (int i = 0; i < Achievements.Count; ++i)
                sum += Achievements[i].CurrentLevel;
            return sum;
        }

        public void Update()
        {
            foreach (var i in Achievements)
                i.Update();
        }

        public void Save(ref SaveDesc save)
        {
            foreach (var i in Achievements)
                save.Achievenemts.Add(i.GetSaveDesc());
            // The live dictionary object itself is stored in the save, so later changes to it show
            // up there too.
            save.ReceivedAchievements = ReceivedAchievements;
        }

        public void Load(SaveDesc save)
        {
           // The loaded dictionary becomes the live one, so later registrations go into it.
           ReceivedAchievements = save.ReceivedAchievements;
           foreach (var i in save.Achievenemts)
            {
                // Each saved entry is offered to every achievement; Achievement.Load ignores
                // entries for another statistic, so only the matching one takes the saved tier.
                foreach (var j in Achievements)
                {
                    // Makes sure each achievement gets a list, even one with nothing registered
                    // yet.
                    if (!ReceivedAchievements.ContainsKey(j.WhatToHandle))
                        ReceivedAchievements.Add(j.WhatToHandle, new List<int>());
                    j.Load(i, ReceivedAchievements[j.WhatToHandle]);
                }
            }
        }
    }
}
