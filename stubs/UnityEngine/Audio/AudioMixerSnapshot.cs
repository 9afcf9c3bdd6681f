// Stand-in for UnityEngine.Audio.AudioMixerSnapshot: a mixer state; switching to it changes nothing audible here.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach)
        {
        }
    }
}
