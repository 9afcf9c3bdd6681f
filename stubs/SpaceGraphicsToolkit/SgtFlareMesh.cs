// Stand-in for Space Graphics Toolkit's SgtFlareMesh: holds its wave and noise phases; builds no mesh.
using UnityEngine;

public class SgtFlareMesh : MonoBehaviour
{
    public float WavePhase;
    public float NoisePhase;

    public void UpdateMesh()
    {
    }

    public void UpdateApply()
    {
    }
}
