using UnityEngine;

/// <summary>
/// Settings for a camera shake: strength, roughness and fade in and out times.
/// </summary>
[System.Serializable]
public class ShakeParams
{
    public float Magnitude;
    public float Roughness;
    public float FadeIn;
    public float FadeOut;
}
