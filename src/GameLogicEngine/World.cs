/*
 * Tracks the player's place in a list of world levels built one per configured LevelData; an index
 * past the end resolves to the last level. Each level change drops the old level's group before
 * initialising the new one with its index. Load restores the saved level and progress and then,
 * once LevelsRun exceeds 2, turns offline damage into whole kills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogicEngine
{
    public class World : GLEBase
    {
        public enum EventTypes
        {
            LevelBegin,
            LevelGroupDone,
            LevelProgressDone,
            LevelReadyForBoss,
            LevelProgressUpdate
        }

        public int CurrentLevel;

        public List<WorldLevel> Levels = new List<WorldLevel>();

        public int systems_passed;
        public ulong enemies_killed;
        public double moneys_earned;

        public World(WorldEconomicConfig config)
        {
            foreach (LevelData item in config.Levels)
                Levels.Add(new WorldLevel(item));
        }

        /// <summary>
        /// Only the index and the current level's progress are stored.
        /// </summary>
        public void Save(ref SaveDesc save)
        {
            save.WorldLevel = CurrentLevel;
            save.WorldLevelProgress = GetCurrentLevel().Progress;
        }

        /// <summary>
        /// Each kill costs one enemy's HP and earns its base revenue times one plus
        /// offline_money_bonus; 250 damage against 100 HP gives two kills with 50 left. The
        /// comparison is strict, so a remainder equal to enemy HP is not a kill. A level that
        /// reports offline completion counts a passed system and advances the world.
        /// </summary>
        public void Load(SaveDesc save, double damage_dealed, double offline_money_bonus)
        {
            SetLevel(save.WorldLevel);
            GetCurrentLevel().SetProgress(save.WorldLevelProgress);

            if (Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) > 2)
            {
                while (damage_dealed > GetCurrentLevel().GetData().SingleEnemyHP)
                {
                    damage_dealed -= GetCurrentLevel().GetData().SingleEnemyHP;

                    moneys_earned += GetCurrentLevel().GetData().RewenueBase * (1 + offline_money_bonus);
                    enemies_killed++;

                    if (GetCurrentLevel().OfflineProgress())
                    {
                        systems_passed++;
                        NextLevel();
                    }
                }

                GetCurrentLevel().ProgressCheck();
            }
        }

        public void SetLevel(int level)
        {
            GetCurrentLevel().DropGroup();
            CurrentLevel = level;
            GetCurrentLevel().Init(CurrentLevel);
        }


        public WorldLevel GetCurrentLevel()
        {
            return CurrentLevel < Levels.Count ? Levels[CurrentLevel] : Levels[Levels.Count - 1];
        }

        /// <summary>
        /// An index past the end clamps to the last level, as in GetCurrentLevel.
        /// </summary>
        public WorldLevel GetLevelByIndex(int index)
        {
            return index >= 0 ? Levels[Math.Min(index, Levels.Count - 1)] : null;
        }

        /// <summary>
        /// Scans forward by level number, as levels not yet entered keep the boss flag of their
        /// construction; past the last level it starts from the last one, as GetCurrentLevel does.
        /// </summary>
        public WorldLevel GetNearestBossLevel()
        {
            int curr_index = Math.Min(CurrentLevel, Levels.Count - 1);
            while (!GetLevelByIndex(curr_index).isBossLevel(curr_index))
                curr_index++;
            return GetLevelByIndex(curr_index);
        }

        public void NextLevel()
        {
            GetCurrentLevel().DropGroup();
            CurrentLevel++;
            GetCurrentLevel().Init(CurrentLevel);
        }

        public void Prestige()
        {
            GetCurrentLevel().DropGroup();
            CurrentLevel = 1;
            GetCurrentLevel().Init(CurrentLevel);
        }
    }
}
