/*
 * Reusable record of one attack: the attacker and target actors, their ship roots, damage, attack
 * kind, evade and crit flags, and the ability slot. Reinit returns it to defaults for reuse from
 * the shared pool, and Clone produces a pooled copy of it.
 */
using System;
namespace GameLogicEngine
{
    public class AttackDescriptor : ICBOPoolObject
    {
        public IBattleActor Attacker;
        public IBattleActor Target;
        public ShipRoot AttackerRoot;
        public ShipRoot TargetRoot;
        public double Damage;
        public AttackType Type;
        public bool isEvade;
        public bool isCrit;
        public AbilitySlot ability;

        /// <summary>
        /// All descriptors share this one pool; 1000 is passed to the CBOPool constructor.
        /// </summary>
        public static CBOPool<AttackDescriptor> itsPool = new CBOPool<AttackDescriptor>(1000);

        /// <summary>
        /// Clears every field Clone copies, so a spawned descriptor keeps nothing from its last
        /// use; Type falls back to MainAttack.
        /// </summary>
        public void Reinit()
        {
            Attacker = null;
            Target = null;
            AttackerRoot = null;
            TargetRoot = null;
            Damage = 0;
            Type = AttackType.MainAttack;
            isEvade = false;
            isCrit = false;
            ability = null;
        }

        public enum AttackType
        {
            MainAttack,
            SecondaryAttack,
            Skill,
            Debris
        }

        public AttackDescriptor Clone()
        {
            // The copy is taken from the pool, not allocated, and Clone(desc) then overwrites each
            // field Reinit clears.
            var desc = itsPool.Spawn();
            Clone(desc);

            return desc;
        }

        /// <summary>
        /// Copies field references and values.
        /// </summary>
        public AttackDescriptor Clone(AttackDescriptor new_desc)
        {
            new_desc.Attacker = Attacker;
            new_desc.AttackerRoot = AttackerRoot;
            new_desc.Damage = Damage;
            new_desc.Target = Target;
            new_desc.TargetRoot = TargetRoot;
            new_desc.Type = Type;
            new_desc.isEvade = isEvade;
            new_desc.isCrit = isCrit;
            new_desc.ability = ability;

            // Returning the target lets a caller fill an existing descriptor and use it in one
            // expression.
            return new_desc;
        }
        public AttackDescriptor()
        {
        }
    }
}
