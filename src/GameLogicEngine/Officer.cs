/*
 * Models an officer whose bonuses come from its config entry, with only the first Level of them
 * registered in BonusRegistry at a time. Upgrading or loading re-registers the bonuses to match
 * the new level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameLogicEngine
{
    public class Officer
    {
        public int DescID;
        public int Level;
		public List<ItemBonus> Bonuses = new List<ItemBonus>();

		public Officer(int id, int level)
		{
			DescID = id;
            Level = level;

			OfficerDesc officer_config_data = GetDesc();
			foreach(ItemBonusDesc ibd in officer_config_data.OfficerBonuses)
			{
				// Each bonus starts at BonusSizeMin1, and the conversion to int drops any
				// fraction.
				Bonuses.Add(new ItemBonus(ibd, (int)ibd.BonusSizeMin1));
			}

            ApplyBonuses();
        }

        public OfficerDesc GetDesc()
        {
            return GameConfig.Instance.GetOfficerDesc(DescID);
        }

        /// <summary>
        /// Returns -1 at level 0 or at the cap of 5. Otherwise it returns the price at index Level
        /// - 1, so level 1 reads UpgradePrices[0].
        /// </summary>
        public int UpgradePrice()
        {
            if(Level == 0 || Level >= 5)
            {
                return -1;
            }

            OfficerDesc desc = GetDesc();
            return desc.UpgradePrices[Level - 1];
        }

		private void DropBonuses()
		{
            foreach(ItemBonus bonus in Bonuses)
            {
                BonusRegistry.Instance.RemoveBonus(bonus);
            }
        }

        private void ApplyBonuses()
        {
            // With level 2 and four bonuses, bonuses 0 and 1 are registered.
            for(int i = 0; i < Bonuses.Count; ++i)
            {
                if(i < Level)
                {
                    BonusRegistry.Instance.AddBonus(Bonuses[i]);
                }
            }
        }

        /// <summary>
        /// Dropping every bonus first keeps any bonus from being added twice.
        /// </summary>
        public void UpdateBonuses()
        {
            DropBonuses();
            ApplyBonuses();
        }

		public void UpgradeOfficer()
		{
            if (Level < 5)
            {
                Level += 1;
            }

            UpdateBonuses();
        }

        /// <summary>
        /// Ignored unless id matches this officer's DescID.
        /// </summary>
        public void Load(int id, int level)
        {
            if(DescID == id)
            {
                Level = level;
                UpdateBonuses();
            }
        }
    }
}
