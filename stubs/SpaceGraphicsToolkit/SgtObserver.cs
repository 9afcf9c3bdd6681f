// Stand-in for Space Graphics Toolkit's SgtObserver: a component switched on and off.
using UnityEngine;

public class SgtObserver : MonoBehaviour
{
}
