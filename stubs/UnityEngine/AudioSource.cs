// Stand-in for UnityEngine.AudioSource: holds its settings, logs the clip it plays, and plays its clip
// when it wakes if playOnAwake is set.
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
        public bool playOnAwake = true;
        public float minDistance = 1f;
        public AudioMixerGroup outputAudioMixerGroup;

        void Awake()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        public void Play()
        {
            Debug.Log("AudioSource.Play: " + (clip != null ? clip.name : "(no clip)") + (loop ? " (looped)" : ""));
        }

        public void Stop()
        {
        }
    }
}
