/*
 * Asset linking a graphics device name to a graphics level preset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/GraphicsConfigs/GraphicsDeviceSettings")]
public class GraphicsDeviceSettings : ScriptableObject
{
    public string GraphicsDeviceName;
    public GraphicsLevelSettings Level;
}
