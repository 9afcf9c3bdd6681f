// Stand-in for UnityEngine.AnimationCurve: a curve with no keys, which evaluates to 0.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0f;
        }
    }
}
