/*
 * Graphics preset asset of four flags that turn off or simplify scenery elements.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/GraphicsConfigs/GraphicsLevelSettings")]
public class GraphicsLevelSettings : ScriptableObject
{
    public bool BeltsOff;
    public bool BackNebulasOff;
    public bool DebrisOff;
    public bool SimplifyEarth;
}
