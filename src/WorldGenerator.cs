/*
 * Generator settings asset: two save flags, an inventory catalogue reference and minimum
 * difficulty values for bosses and groups.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/WorldGenerator")]
public class WorldGenerator : ScriptableObject
{
    public bool SaveBonuses = false;
    public bool SaveEconomy = false;

    public InventoryConfig InvConf;

    public double MinBossDifficalty = .5f;
    
    public ulong MinGroupDifficalty = 350;
}
