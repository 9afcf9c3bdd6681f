/*
 * Describes one sound with fixed pitch, volume and priority, and plays it once from an AudioSource
 * taken from the pool of the given prefab, parented under the scene's audio-source container.
 */
using UnityEngine;
using Forge3D;
using UnityEngine.Audio;

[System.Serializable]
public class AudioSampleDescriptor
{
    public AudioClip Clip;
    public float Pitch = 1f;
    public float Volume = 1f;
    public int Priority;
    public AudioMixerGroup Output;

    public void CreateAndPlay(Transform AudioSourcePrefab, Vector3 position, AudioMixerGroup group)
    {
        var newPoolItem = FastPoolManager.GetPool(AudioSourcePrefab).FastInstantiate<AudioSource>
        (
            position,
            Quaternion.identity,
            SceneRoot.Instance.AudioSources
        );

        newPoolItem.clip = Clip;
        newPoolItem.pitch = Pitch;
        newPoolItem.volume = Volume;
        newPoolItem.priority = Priority;
        // Routing uses the group argument rather than the Output field.
        newPoolItem.outputAudioMixerGroup = group;
        newPoolItem.loop = false;

        newPoolItem.Play();

        F3DDespawn despawn = newPoolItem.gameObject.GetComponent<F3DDespawn>();
        // Set after Play has started; a 2-second clip gets a delay of 7 seconds.
        despawn.DespawnDelay = Clip.length + 5f;
    }
}
