/*
 * Asset holding a plain array of double multipliers.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/BossTokenMultipliers")]
public class BossTokenMultipliers : ScriptableObject
{
    public double[] Value;
}
