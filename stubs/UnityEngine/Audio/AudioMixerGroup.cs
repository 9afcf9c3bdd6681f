// Stand-in for UnityEngine.Audio.AudioMixerGroup: a mixer channel sources are routed to.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
