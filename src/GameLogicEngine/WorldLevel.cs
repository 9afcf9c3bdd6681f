using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace GameLogicEngine
{
    /// <summary>
    /// One level's enemy state: the current minion group, an optional boss, and a kill counter that
    /// runs from 0 to MaxProgress.
    /// </summary>
    [Serializable]
    public class WorldLevel : GLEBase
    {
        LevelData data;//ссылка на levelData для создания группы мобов
        public List<Enemy> Enemies;
        public Enemy Boss;
        public int MaxProgress = 20;
        public int Progress;
        bool is_boss_level;

        int AliveMinions;

        private RND rnd = new RND();

        public WorldLevel(LevelData level)
        {
            data = level; //сохраняем дату
            // The list capacity is only a hint; the real group size comes from BuildGroupOfEnemies
            // and can differ.
            Enemies = new List<Enemy>(data.GroupSize); //размер списка врагов
            // With -1 the LevelProgressUpdate event is skipped; isBossLevel(-1) is true, so every
            // level starts flagged as a boss level with its boss made (a new game plays level 0 on
            // this), and Init(level) sets the real flag when the level is entered.
            Init(-1); //вызываем конструкцию
        }

        public bool isBossLevel() 
        { 
            return is_boss_level; 
        }

        /// <summary>
        /// Levels 0, 2, 5, 8 and so on are boss levels. For example, level 5 gives (5 + 1) % 3 ==
        /// 0.
        /// </summary>
        public bool isBossLevel(int level)
        {
            return ((level + 1) % 3 == 0 || level == 0);
        }

        public void SetProgress(int progress)
        {
            Progress = progress;
            Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressUpdate);
        }

        public void Init(int level) //Конструкция
        {
            // This runs before is_boss_level is updated, so DropGroup sees the previous level's
            // boss flag.
            DropGroup(); //Уничтожаем группу
            Progress = 0; //прогресс в 0
            if (level >= 0) {
                Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressUpdate);
            }
            
            is_boss_level = isBossLevel(level);
            if (is_boss_level) {
                // Gem reward example: with RewenueBase 3 the boss gives 3 * 20 + 4 = 64. At data
                // level 0 it gives nothing.
                var reward_gem = (data.Level > 0) ? data.RewenueBase * 20.0 + 4.0 : 0.0;
                // The boss object is reused across levels, so its listener is added only once,
                // when it is first created.
                if (Boss != null) {
                    Boss.Init(data.BossDPS, data.BossHP, data.BossAbilityDPS, 1.0f, reward_gem, data.BossTokenReward, data.BossEXP);
                } else {
                    Boss = new Enemy(data.BossDPS, data.BossHP, data.BossAbilityDPS, 1.0f, reward_gem, data.BossTokenReward, data.BossEXP);
                    Boss.dispatcher.AddListener(OnBossEvent);
                }
                Boss.isBoss = true;
            }
        }

        void DeleteEnemy(Enemy e)
        {
            e.Despawn();
            e.dispatcher.RemoveAllListeners();
        }

        public void DropGroup() //метод уничтожения группы, удаленит из списка
        {
            foreach (Enemy e in Enemies) {
                DeleteEnemy(e);
            }
            AliveMinions = 0;
            // Boss is null until the first boss level, so this depends on isBossLevel()
            // short-circuiting first.
            if (isBossLevel() && Boss.isAlive())
            {
                Boss.Despawn();
            }
            Enemies.Clear();
        }

        /// <summary>
        /// Gives a random spread of about a third of GroupSize. When GroupSize is 2 or less the
        /// spread is always 0.
        /// </summary>
        int GroupSizeDelta()
        {
            float mul = 0.0f;
            if (data.GroupSize > 2) {
                mul = data.GroupSize / 3.0f;
            }
            // Casting to int truncates toward zero. For example, GroupSize 9 with a sample of 0.5
            // gives (int)1.5 = 1.
            return (int)(mul * rnd.NormalDistribution11());
        }

        public int CalcAliveMinions()
        {
            int aliveCnt = 0;
            for (int i = 0; i < Enemies.Count; ++i) {
                if (Enemies[i].isAlive()) {
                    aliveCnt++;
                }
            }
            return aliveCnt;
        }

        public int BuildGroupOfEnemies(bool is_need_drop_group = true, double group_dps = 0.0) //построить группу врагов
        {
            if (is_need_drop_group) {
                DropGroup(); //базово делаем drop группы
            }
            // These overrides run in order, so a later one wins. At data level 0 the group is 2
            // while Progress < 4, 6 while Progress < 6, then 5. Data level 1 always gets 5.
            int enemiesInGroup = data.GroupSize + GroupSizeDelta(); //задаем кол-во врагов в группе
            if (data.Level == 0 && Progress < 6) {
                enemiesInGroup = 6;
            }
            if (data.Level == 0 && Progress < 4) {
                enemiesInGroup = 2;
            }
            if (data.Level == 1 || (data.Level == 0 && Progress >= 6)) {
                enemiesInGroup = 5;
            }
            // Outside boss levels the group is cut so that kills plus living minions never pass
            // MaxProgress. This can reach 0 or go negative, and then the loop below spawns
            // nothing.
            if (enemiesInGroup > MaxProgress - (Progress + AliveMinions) && !is_boss_level) {
                enemiesInGroup = MaxProgress - (Progress + AliveMinions);
            }

            // During a boss fight the minions share group_dps evenly and give no revenue or EXP.
            bool is_time_stop_mode = (Engine.Instance.CurrentState == Engine.JourneyStates.BossFight);
            
            for (int i = 0; i < enemiesInGroup; i++) { //для растояния между мобами, используем цикл
                Enemy e = Enemy.itsPool.Spawn(); //берем с пула
                
                e.Init(is_time_stop_mode ? group_dps / enemiesInGroup : data.SingleEnemyDPS, 
                    data.SingleEnemyHP, 
                    0.0, 1f, 
                    is_time_stop_mode ? 0.0 : data.RewenueBase, 
                    0.0,
                    (data.Level > 2 && !is_time_stop_mode) ? data.SingleEnemyEXP : 0.0); //инициализируем

                Enemies.Add(e); //добавляем в список
                AliveMinions++;
                e.dispatcher.AddListener(OnEnemiesEvent);
                e.PrepareForFight();
            }

            // Progress is 0 only for the first group of a level, so LevelBegin fires once per
            // level start.
            if (Progress == 0)
            {
                Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelBegin);
            }
            return enemiesInGroup;
        }

        public bool isProgressDone() { return Progress >= MaxProgress; }

        /// <summary>
        /// Used when progress is simulated while offline. On boss levels it counts but never
        /// reports completion or raises LevelProgressUpdate.
        /// </summary>
        public bool OfflineProgress() {
            Progress++;
            if (isBossLevel()) {
                return false;
            }
            Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressUpdate);
            // This compares against a literal 20, not MaxProgress.
            return Progress >= 20;
        }

        public void ProgressCheck() //метод проверки мобов на текущем уровне
        {
            bool alive = false;
            foreach (Enemy enemy in Enemies) {
                if (enemy.isAlive()) {
                    alive = true;
                    break;
                }
            }
            if (!is_boss_level)
            {
                if (Progress == MaxProgress)  //если прогресс достиг максимума, вызываем событие, о том что нужно перейти к боссу
                {
                    Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressDone);
                }
                else if (!alive || (AliveMinions + Progress < MaxProgress && AliveMinions < 4 && data.Level != 0)) //если группа уничтожена
                {
                    Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelGroupDone);
                }
            }
            else //если это босс, то группу нужно создавать только в том случае
            {
                if (Progress >= MaxProgress && Engine.Instance.CurrentState != Engine.JourneyStates.BossFight)
                {
                    Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelReadyForBoss);
                }
                // On boss levels minions keep being refilled with no progress cap.
                if (!alive || (AliveMinions < 4 && data.Level != 0))
                {
                    Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelGroupDone);
                }
            }
        }

        Enemy GetDeadEnemy()
        {
            for (int i = 0; i < Enemies.Count; ++i) {
                if (!Enemies[i].isAlive()) {
                    return Enemies[i];
                }
            }
            return null;
        }

        void OnEnemiesEvent(int event_type)
        {
            Enemy.EventTypes type = (Enemy.EventTypes)event_type;
            if (type == Enemy.EventTypes.Died) {
                // Kills count toward progress only in the Battle state. Deaths in other states
                // still trigger ProgressCheck.
                if (Engine.Instance.CurrentState == Engine.JourneyStates.Battle) {
                    Progress++;
                    AliveMinions--;
                    Enemy res = null;
                    // Removes every dead enemy, not just the one that raised the event, with its
                    // listener: the pool hands the object out again.
                    while ((res = GetDeadEnemy()) != null) {
                        Enemies.Remove(res);
                        res.dispatcher.RemoveListener(OnEnemiesEvent);
                    }
                    Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressUpdate);
                }
                ProgressCheck();
            }
        }

        void OnBossEvent(int event_type)
        {
            Enemy.EventTypes type = (Enemy.EventTypes)event_type;
            if (type == Enemy.EventTypes.Died) {
                // Killing the boss kills the remaining minions as well. Their Died events still
                // reach OnEnemiesEvent.
                for (int i = 0; i < Enemies.Count; ++i) {
                    if (Enemies[i].isAlive()) {
                        Enemies[i].Die();
                    }
                }
                Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressDone);
            }
        }

        public LevelData GetData() { return data; } //метод получения информации
        
        public void FinishLevel() {
            foreach (Enemy enemy in Enemies) {
                if (enemy.isAlive()) {
                    enemy.Despawn();
                }
            }
            if (isBossLevel() && Boss.isAlive())
            {
                Boss.Despawn();
            }
            Engine.Instance.world.dispatcher.Invoke((int)World.EventTypes.LevelProgressDone);
        }
    }
}
