using UnityEngine;
using GameLogicEngine;

/// <summary>
/// Combat figures of the current level: ships added and removed, attacks (heals included) and
/// their total amount. Save logs them under the level and starts a new tally.
/// </summary>
public static class ShipStatistics
{
    static int ShipsAdded = 0;
    static int ShipsRemoved = 0;
    static int Attacks = 0;
    static double Amount = 0;

    public static void AddShip(Enemy ship)
    {
        ShipsAdded++;
    }

    public static void AddData(AttackDescriptor desc)
    {
        Attacks++;
        Amount += desc.Damage;
    }

    public static void DelShip(IBattleActor ship)
    {
        ShipsRemoved++;
    }

    public static void Save(int level)
    {
        Debug.Log("Ship statistics, level " + level + ": ships added " + ShipsAdded + ", removed " + ShipsRemoved
            + ", attacks " + Attacks + ", amount " + Amount);

        ShipsAdded = 0;
        ShipsRemoved = 0;
        Attacks = 0;
        Amount = 0;
    }
}
