/*
 * A three-tier achievement that follows one entry of the player's total statistics. Update
 * compares that value with the goal of the current tier and, once the goal is met, pushes a
 * notification, moves up one tier and raises AchievementReached. Load restores the tier from a
 * save and pushes the notification again for any reached tier missing from the list of registered
 * levels.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using GameLogicEngine;

namespace GameLogicEngine
{
    public class Achievement : GLEBase
    {
        public enum EventTypes {AchievementReached, AchievementUpdated };

        /// <summary>
        /// Rewards and Goals are both indexed by tier, so three entries here line up with the three
        /// goals and with the limit of 3 checked in Update.
        /// </summary>
        static double[] Rewards = {2, 5, 10};

        public ActorStatistics.Items WhatToHandle;
        public double[] Goals;
        public int CurrentLevel;

        public string Title;
        public string Desc;

        public Achievement(ActorStatistics.Items item, double[] goals, string title, string desc)
        {
            Title = title;
            Desc = desc;
            WhatToHandle = item;
            Goals = goals;
        }

        public AchievementSaveDesc GetSaveDesc()
        {
            return new AchievementSaveDesc()
            {
                CurrentLevel = CurrentLevel,
                WhatToHandle = WhatToHandle
            };
        }

        public void Load(AchievementSaveDesc desc, List<int> registered)
        {
            if (desc.WhatToHandle != WhatToHandle)
                return;

            CurrentLevel = desc.CurrentLevel;

            // Tiers 0 up to CurrentLevel - 1 have been reached; each of them that is not listed in
            // registered gets its notification again.
            for (int i = 0; i < CurrentLevel; ++i)
            {
                if (!registered.Contains(i))
                {
                    PushNotification(i);
                }
            }
        }

        public double GetProgress()
        {
            return Engine.Instance.Player.TotalStats.Get(WhatToHandle);
        }

        public double GetReward()
        {
            return Rewards[CurrentLevel];
        }

        public double GetGoal()
        {
            return Goals[CurrentLevel];
        }

        public void PushNotification(int level)
        {
            AchievementNotification notification = new AchievementNotification(Rewards[level], Title,
                Desc + ' ' + EngineUtilities.ConvertToString(Goals[level]), WhatToHandle, level);
            NotificationPanel.Instance.AddNotification(notification);
        }

        public void Update()
        {
            // Tiers 0 to 2 can still be earned, and 3 means every tier is done.
            if(CurrentLevel >= 3 || CurrentLevel < 0)
                return;

            double current_goal = Goals[CurrentLevel];
            // At most one tier is gained per call, so a value that passes two goals at once moves
            // up over two calls.
            if (Engine.Instance.Player.TotalStats.Get(WhatToHandle) >= current_goal)
            {
                PushNotification(CurrentLevel);
                CurrentLevel++;
                dispatcher.Invoke((int)EventTypes.AchievementReached);
            }
        }


    }
}
