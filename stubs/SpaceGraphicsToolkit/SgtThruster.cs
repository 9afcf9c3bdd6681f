// Stand-in for Space Graphics Toolkit's SgtThruster: a component found under a ship.
using UnityEngine;

public class SgtThruster : MonoBehaviour
{
}
