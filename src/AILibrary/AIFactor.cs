/*
 * Steering factors that the AI engine applies to one bot per tick, each writing to the bot's right
 * or forward control through IFleet. One steers the bot around its target using the orbit radii,
 * and the other picks full forward or full reverse from how long a lap of the minimum orbit takes
 * compared with one turning step.
 */
using System;
using UnityEngine;

namespace AILibrary
{
    public abstract class AIFactor
    {
        public abstract void Update(IFleet bot);
    }

    public class OrbitSpeedFactor : AIFactor
    {
        public OrbitSpeedFactor()
        {
        }

        public override void Update(IFleet bot)
        {
            // A bot with no positive minimum orbit radius keeps whatever forward value it already
            // has.
            if (bot.GetOrbitRadiusMin() <= 0)
                return;
            // Worked example: radius 10 gives a lap of about 62.8; at speed 10 the lap takes about
            // 6.28 seconds; rotation speed 30 needs 12 steps for 360 degrees; 6.28 / 12 is about
            // 0.52, which is not above 1, so forward becomes -1.
            float one_circle_lenth = bot.GetOrbitRadiusMin() * 2 * Mathf.PI;
            var seconds_to_freedom = one_circle_lenth / bot.GetCurrentSpeed();
            var steps_to_make_circle = 360 / bot.GetRotationSpeed();
            var seconds_to_left = seconds_to_freedom / steps_to_make_circle;
            var new_forward = seconds_to_left > 1.0f ? 1.0f : -1.0f;

            bot.SetForward(new_forward);
        }
    }

    public class RotateFactorTargetOrbit : AIFactor
    {
        public RotateFactorTargetOrbit()
        {
        }

        public override void Update(IFleet bot)
        {
            if (bot.GetTarget() == null)
                return;

            var target = bot.GetTarget();
            // Pos points from the target to the bot; once normalized, a negative forward dot means
            // the bot faces the target.
            var Pos = bot.GetPosition() - target.GetPosition();
            var DistanceToTarget = Pos.sqrMagnitude;
            var R1_2 = bot.GetOrbitRadiusMin() * bot.GetOrbitRadiusMin();
            var R2_2 = bot.GetOrbitRadiusMax() * bot.GetOrbitRadiusMax();
            // These flags are true when the bot is inside the radius. The
            // squared values are compared so no square root is needed.
            var inside_radius_min = R1_2 >= DistanceToTarget;
            var inside_radius_max = R2_2 >= DistanceToTarget;

            Pos.Normalize();

            var RightDot = Vector3.Dot(bot.GetRightVector(), Pos);
            var ForwardDot = Vector3.Dot(bot.GetForwardVector(), Pos);

            // here is true when the bot faces the target almost head-on, with its right vector
            // within 0.1 of perpendicular to the line between them.
            bool here = Mathf.Abs(RightDot) < 0.1f && ForwardDot < 0.0f;
            // Outside the minimum radius and already facing the target, the right control is left
            // unchanged so the bot keeps closing in.
            bool need_to_turn = here && !inside_radius_min;

            if (!need_to_turn)
            {
                bool should_turn_right = RightDot < 0.0f;
                // Outside the minimum radius, right moves by +1 when RightDot is negative and by
                // -1 otherwise; inside the minimum radius the XOR flips that sign.
                bool should_turn_left = inside_radius_min ^ should_turn_right;
                bot.SetRight(bot.GetRight() + (should_turn_left ? 1.0f : -1.0f));
            }
        }
    }
}
