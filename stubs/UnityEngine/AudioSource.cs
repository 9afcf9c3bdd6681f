// Stand-in for UnityEngine.AudioSource: holds its settings and logs the clip it plays.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public int priority = 128;
        public bool loop;
        public float minDistance = 1f;
        public AudioMixerGroup outputAudioMixerGroup;

        public void Play()
        {
            Debug.Log("AudioSource.Play: " + (clip != null ? clip.name : "(no clip)"));
        }

        public void Stop()
        {
        }
    }
}
