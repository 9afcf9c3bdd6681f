using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// Marks the player's shield object; its Collider is the pick-up trigger wrecks check against.
    /// </summary>
    public class Forcefield_Mobile : MonoBehaviour
    {
    }
}
