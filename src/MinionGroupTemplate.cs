/*
 * Expands role descriptions into a flat list of minions, each carrying a role and a loot type. For
 * every description it creates Count minions with empty loot and hands each loot entry's LootCount
 * to randomly drawn minions. Looted minions are appended first, then the rest in creation order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[CreateAssetMenu (menuName = "Game/Configs/MinionGroupTemplate")]
public class MinionGroupTemplate : ScriptableObject 
{
    public RoleDesc[] Descs;

    List<RoleItem> Roles = new List<RoleItem>(10);
    List<RoleItem> TmpRoles = new List<RoleItem>(10);

    public List<RoleItem> GetAsList() {
        // Rebuilds on every call, so loot is drawn again each time.
        BuildList();

        return Roles;
    }

    void BuildList()
    {
        Roles = new List<RoleItem> ();

        for (int i = 0; i < Descs.Length; i++) {
            TmpRoles.Clear ();
            for (int j = 0; j < Descs [i].Count; j++) {
                TmpRoles.Add (new RoleItem () { Role = Descs [i].Role, LootType = Wreck.Types.Empty });
            }

            // The loot counts of one description must add up to at most Count. Once TmpRoles is
            // empty, Random.Range(0, 0) returns 0 and the indexing throws. Example: Count 3 with
            // one loot entry of 1 yields one looted minion followed by two empty ones.
            for (int k = 0; k < Descs [i].Loots.Length; k++) {
                for (int h = 0; h < Descs [i].Loots [k].LootCount; h++) {
                    int rnd = UnityEngine.Random.Range (0, TmpRoles.Count);
                    RoleItem tmpitem = TmpRoles [rnd];
                    TmpRoles.RemoveAt (rnd);
                    tmpitem.LootType = Descs [i].Loots [k].LootType;
                    Roles.Add (tmpitem);
                }
            }

            while(TmpRoles.Count>0) 
            {
                Roles.Add (TmpRoles [0]);
                TmpRoles.RemoveAt (0);
            }
        }
    }

    [System.Serializable]
    public class RoleItem
    {
        public MinionRole Role;
        public Wreck.Types LootType;
    }

    [System.Serializable]
    public class RoleDesc
    {
        public MinionRole Role;
        public int Count;
        public LootDesc[] Loots;


        [System.Serializable]
        public class LootDesc
        {
            public Wreck.Types LootType;
            public int LootCount;
        }
    }

}
