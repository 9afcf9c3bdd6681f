// Stand-in for UnityEngine.AudioClip: a sound asset with its length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
