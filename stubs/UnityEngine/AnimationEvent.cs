// Stand-in for UnityEngine.AnimationEvent: a message sent by name when a clip reaches its time.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }
}
