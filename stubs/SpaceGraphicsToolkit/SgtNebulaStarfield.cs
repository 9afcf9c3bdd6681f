// Stand-in for Space Graphics Toolkit's SgtNebulaStarfield: a component switched on and off.
using UnityEngine;

public class SgtNebulaStarfield : MonoBehaviour
{
}
