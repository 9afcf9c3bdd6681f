using UnityEngine;

/// <summary>
/// Sent with "Init" to a spawned ship: its game-logic object and, for enemies, the player to go
/// for.
/// </summary>
public class GLEDescriptor
{
    public GameLogicEngine.GLEBase gle_object;
    public Transform target;
}
