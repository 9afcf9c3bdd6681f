// Stand-in for UnityEngine.AnimationClip: a clip's length in seconds and its events.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }
}
