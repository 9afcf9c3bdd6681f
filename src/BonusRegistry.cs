/*
 * Keeps one shared, lazily created list of active item bonuses and answers queries over it: the
 * summed size for a target type, and whether any bonus of that type is present. Additions skip
 * entries already in the list and FakeBonus entries, so those never count toward totals.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BonusRegistry
{
    static BonusRegistry _instance = null;

    public static BonusRegistry Instance { 
        get {
            // Created on first access; every later access returns the same object.
            if (_instance == null)
            {
                _instance = new BonusRegistry();
            }
            return _instance;
        } 
    }

    private List<ItemBonus> Bonuses = new List<ItemBonus>();

    public void AddBonus(ItemBonus bonus)
    {
        if (!isExist(bonus) && bonus.type != ItemBonus.BonusTarget.FakeBonus)
            Bonuses.Add(bonus);
    }

    public bool isExist(ItemBonus bonus){
        return Bonuses.Contains(bonus);
    }

    public void RemoveBonus(ItemBonus bonus)
    {
        if (isExist(bonus))
            Bonuses.Remove(bonus);
    }

    /// <summary>
    /// Adds BonusSize over matching bonuses, e.g. matching sizes 5 and 3 give 8; no match gives 0.
    /// </summary>
    public int GetBonusSize(ItemBonus.BonusTarget target)
    {
        int size = 0;
        foreach(ItemBonus bonus in Bonuses)
        {
            if (bonus.type == target)
            {
                size += bonus.BonusSize;
            }
        }
        return size;
    }

    public bool isHaveBonus(ItemBonus.BonusTarget target)
    {
        bool status = false;
        foreach (ItemBonus bonus in Bonuses)
        {
            if (bonus.type == target)
            {
                status = true;
                break;
            }
        }
        return status;
    }

    /// <summary>
    /// Empties the list by removing from the front until none remain.
    /// </summary>
    public void DropBonuses()
    {
        while (Bonuses.Count > 0)
        {
            Bonuses.RemoveAt(0);
        }
    }
}
