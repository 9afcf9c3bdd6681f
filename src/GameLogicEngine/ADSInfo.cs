/*
 * Serializable ad and chest state: the last level, three timing or lock values, the last chest
 * kind, and LastTimeAccept, which starts true.
 */
using System;
namespace GameLogicEngine
{
    [Serializable]
    public class ADSInfo
    {

        public int LastLevel;
        public float LastTime;
        public float WaitTime;
        public ChestType LastChest;
        public bool ChestLocked;
        public bool LastTimeAccept = true;

        public enum ChestType
        {
            Money,
            MoneyAds,
            XpAds,
            GemsAds,
            MedalAds,
            /// <summary>
            /// This is a count marker, not a chest kind.
            /// </summary>
            _NUM_OF_ENUMS_
        }
    }
}
