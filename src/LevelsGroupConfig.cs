/*
 * Group of world levels indexed by level modulo 30, with a boss-fight level, a default minion
 * group template and prefabs per minion role.
 */
using UnityEngine;
using System;

[Serializable]
[CreateAssetMenu(menuName = "Game/Configs/LevelsGroupConfig")]
public class LevelsGroupConfig : ScriptableObject
{
    public string name;
    public WorldLevelConfig[] Levels;
    public WorldLevelConfig FinalGroupBossFight;

    public MinionGroupTemplate DefaultMinionGroupTemplate;

    [Serializable]
    public class MinionRoleDesc
    {
        public MinionRole Role;
        public Transform Prefab;
    }

    public MinionRoleDesc[] RoleDescs;

    public WorldLevelConfig GetLevel(int level)
    {
        // Levels needs an entry for every remainder it will be asked for, up to 29. For example,
        // level 47 reads Levels[17].
        int groupLevelIndex = level % 30;
        return Levels[groupLevelIndex];
    }

    public MinionGroupTemplate GetLevelGroupTemplate(int level) 
    {
        MinionGroupTemplate tmpl = null; 
        WorldLevelConfig worldLevel = GetLevel(level);
        if (worldLevel.CommonShips.Length > 0) 
        {
            // The integer Random.Range excludes the upper bound, so every template in the array
            // can be picked.
            tmpl = worldLevel.CommonShips [UnityEngine.Random.Range(0, worldLevel.CommonShips.Length)];
        }

        // Covers both an empty CommonShips array and a picked entry that is null.
        if (null == tmpl) 
        {
            tmpl = DefaultMinionGroupTemplate;
        }

        return tmpl;
    }

    public Transform GetMinionRolePrefab(MinionRole SearchedRole) {
        Transform tmp = null;

        for (int i = 0; i < RoleDescs.Length; i++) {
            // A DEFAULT entry is remembered as a fallback: the last one seen before a match or the
            // end of the array. An exact match returns at once, and null comes back when neither
            // exists. Example: with [DEFAULT A, role R B], a search for R gives B and a search for
            // any other role gives A.
            if (RoleDescs[i].Role == MinionRole.DEFAULT) {
                tmp = RoleDescs[i].Prefab;
            }

            if (RoleDescs[i].Role == SearchedRole) {
                tmp = RoleDescs[i].Prefab;
                break;
            }
        }

        return tmp;
    }
}
