using System;
using UnityEngine;

/// <summary>
/// A range set in the inspector; each read of value draws a new number within it.
/// </summary>
[Serializable]
public class RangeData
{
    public float min;
    public float max;

    public float value
    {
        get { return UnityEngine.Random.Range(min, max); }
    }
}
