using System;

/// <summary>
/// Role of an enemy ship, which picks its prefab in LevelsGroupConfig. Stored in assets, so new
/// roles go at the end.
/// </summary>
[Serializable]
public enum MinionRole
{
    DEFAULT = 0,
    Commander,
    Repair,
    Jumper
}
