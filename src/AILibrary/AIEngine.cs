/*
 * Runs AI fleets one tick at a time: for each registered bot, every factor in list order adjusts
 * its controls, then its right and forward controls are clamped to the range -1 to 1. A factor may
 * push a control past that range, for example right at 1 plus 1 gives 2, and the clamp brings it
 * back to 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AILibrary
{
    public class AIEngine
    {
        private List<IFleet> Bots = new List<IFleet>();
        private List<AIFactor> Factors = new List<AIFactor>();

        public AIEngine()
        {
            Factors.Add(new RotateFactorTargetOrbit());
            Factors.Add(new OrbitSpeedFactor());
        }

        public void AddFleet(IFleet Bot, IFleet Target)
        {
            Bots.Add(Bot);
            Bot.SetTarget(Target);
        }

        public void RemoveFleet(IFleet fleet)
        {
            // Any other bot that had the removed fleet as its target is told to drop it.
            Bots.Remove(fleet);
            foreach (var b in Bots)
                b.DropTarget(fleet);
        }

        public void Update()
        {
            foreach (var bot in Bots)
            {
                foreach (var factor in Factors)
                    factor.Update(bot);
                bot.SetRight(Mathf.Clamp(bot.GetRight(), -1.0f, 1.0f));
                bot.SetForward(Mathf.Clamp(bot.GetForward(), -1.0f, 1.0f));
            }
        }
    }
}
