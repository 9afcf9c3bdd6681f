// Stand-in for UnityEngine.Gradient: the default gradient, white all along.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        public Color Evaluate(float time)
        {
            return Color.white;
        }
    }
}
