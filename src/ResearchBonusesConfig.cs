/*
 * Asset holding a list of research bonus data entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicEngine;

[Serializable]
public class ResearchBonusesConfig : ScriptableObject
{
    public List<BonusData> bonuses = new List<BonusData>();
}
