using System;
using UnityEngine;
using System.Collections.Generic;
using Forge3D;
using UnityEngine.Audio;
using Random = UnityEngine.Random;

[Serializable]
public class AudioClipDesriptor
{
    public AudioClip[] Clips;

    public float PitchMin = 1f;
    public float PitchMax = 1f;

    public float VolumeMin = 1f;
    public float VolumeMax = 1f;
    // воспроизведение в данном AudioClipDesriptor
    public bool Mute = false;
    //приоритет воспроизведения данных клипов
    public int Priority;

    AudioClip LastChosenClip;
    // The clip each looped play chose, so each OnFinish releases the clip of one play.
    List<AudioClip> LoopedChosenClips = new List<AudioClip>();
   
    public bool loop = false;

    public AudioMixerGroup Output;
   
    public float minDistance = 10f;
    public float maxDistance = 500f;

    public AudioClip GetRandomClip()
    {
        // Scaling the random value gives a roughly uniform index. The caller already returns early
        // when Clips is empty.
        return Clips[(int)(Random.value*100000) % Clips.Length];
    }

    private class DataPair
    {
        public AudioSource source;
        public int counter;
    }

    //словарь с повторяемими клипами
    private static Dictionary<AudioClip, DataPair> LoopedClipsCache = new Dictionary<AudioClip, DataPair>();

    
    public void SetupAndPlayClip(Vector3 position)
    {
        //прерываем процедуру если клипов нет или флаг на проигрование false
        if (Clips.Length == 0 || Mute)  return;

        LastChosenClip = GetRandomClip();

        if (!loop)
        {

            //создаем экземпляр аудиосурцо из пула
            var newPoolItem = FastPoolManager.GetPool(AudioManager.Instance.AudioSourcePrefab).FastInstantiate<AudioSource>
            (
                position, 
                Quaternion.identity, 
                SceneRoot.Instance.AudioSources
            );

            // предаем необходимые параметры звуковому источнику 
            newPoolItem.clip = LastChosenClip;
            //варьрующиеся параметра
            newPoolItem.pitch = Random.Range(PitchMin, PitchMax);
            newPoolItem.volume = Random.Range(VolumeMin, VolumeMax);
            newPoolItem.minDistance = minDistance;
            newPoolItem.priority = Priority;
            //если приходит на выход - назначаем AudioMixerGroup
            if (Output != null) newPoolItem.outputAudioMixerGroup = Output;
            //не зацикленный звук
            newPoolItem.loop = loop;

            //старый компонент корректировал длину жизни песен
            F3DDespawn despawn = newPoolItem.gameObject.GetComponent<F3DDespawn>();
            // Frees the one-shot source five seconds after the clip ends.
            despawn.DespawnDelay = newPoolItem.clip.length + 5f;
            despawn.enabled = true;

            //старт воспроизведения
            newPoolItem.Play();
        }
        else
        {
            DataPair dataPair = null;
            //обработка словаря зацикленных AudioClip's
            //если не найден - записываем в словарь 
            if (!LoopedClipsCache.TryGetValue(LastChosenClip, out dataPair))
            {
                dataPair = new DataPair();
                LoopedClipsCache.Add(LastChosenClip, dataPair);
            }
            // фрагмент звука уже воспроизводится - просто плэй
            if (dataPair.source != null)
            {
                // A source that already exists is played again instead of a second one being
                // started.
                dataPair.source.Play();
            }
            else
            {
                //создаем экземпляр аудиосурцо из пула
                var newPoolItem = FastPoolManager.GetPool(AudioManager.Instance.AudioSourcePrefab).FastInstantiate<AudioSource>
                    (
                        position,
                        Quaternion.identity,
                        SceneRoot.Instance.AudioSources
                    );

                newPoolItem.clip = LastChosenClip;
                newPoolItem.pitch = Random.Range(PitchMin, PitchMax);
                newPoolItem.volume = Random.Range(VolumeMin, VolumeMax);
                newPoolItem.minDistance = minDistance;
                newPoolItem.priority = Priority;
                if (Output != null) newPoolItem.outputAudioMixerGroup = Output;
                newPoolItem.loop = loop;

                dataPair.source = newPoolItem;
                
                //позднее будет использоватся для остановки зациклевного звука
                F3DDespawn despawn = newPoolItem.gameObject.GetComponent<F3DDespawn>();
                // Despawn is turned off so the looped source stays alive until OnFinish stops it.
                despawn.enabled = false;
				newPoolItem.Play ();
            }
            //увеличиваем счетчик звуковой песни
            dataPair.counter++;
            LoopedChosenClips.Add(LastChosenClip);
        }
    }
    // метод вызывается из экземпляра AudioSurce 
    public void OnFinish()
    {
        // Releases the clip of the latest looped play still running, so each play's clip count
        // goes down once.
        if (loop && LoopedChosenClips.Count > 0)
        {
            AudioClip clip = LoopedChosenClips[LoopedChosenClips.Count - 1];
            LoopedChosenClips.RemoveAt(LoopedChosenClips.Count - 1);
            DataPair dataPair = null;
            if (LoopedClipsCache.TryGetValue(clip, out dataPair))
            {
                dataPair.counter--;
                // The source stops only when the last user releases it. The source is stopped but
                // left in the cache.
                if (dataPair.counter == 0)
                {
                    dataPair.source.Stop();
                }
            }
        }
    }
}
