/*
 * Asset holding per-level economy data as an editable list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicEngine;

public class WorldEconomicConfig : ScriptableObject
{
    public List<LevelData> Levels = new List<LevelData>();
}
