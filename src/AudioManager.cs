using UnityEngine;
using UnityEngine.Audio;
using Forge3D;

public class AudioManager : MonoBehaviour
{
    //синглтон
    static AudioManager _instance;
    //префаб воспроизводимых аудиоклипов (короче они вызываются и выгружаются бесчисленное количество раз - где надо они пулятся, где не кидаются в сборщик мусора)
    public Transform AudioSourcePrefab;
    //MusicGroup и т.д. - группа эффектов звукового миксера
    public AudioMixerGroup MusicGroup;
    public AudioMixerGroup GuiCommonGroup;
    public AudioMixerGroup GuiArriveGroup;
    public AudioMixerGroup GuiCongratulationsGroup;
    public AudioMixerGroup GuiBlowGroup;
    public AudioMixerGroup AbilitiesGroup;
    public AudioMixerGroup SFXShotsGroup;
    public AudioMixerGroup SFXExplosionsGroup;
    public AudioMixerGroup SFXJumpsGroup;
    public AudioMixerGroup SFXCommonGroup;
    // снэпшоты(сохраненный аудиорежим - например гуишный режим, боевой режим) звукового миксера (соответствую режимам в игре GUI и битва (особенно важны при постановке на паузу))
    public AudioMixerSnapshot GuiSnapshot;
    public AudioMixerSnapshot BattleSnapshot;

    public float TimeToSnapshotTransit;

    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<AudioManager>();
            }

            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the first instance; a later AudioManager does not replace it.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetGuiSnapshot()
    {
        // Blends into the GUI snapshot over TimeToSnapshotTransit seconds.
        GuiSnapshot.TransitionTo(TimeToSnapshotTransit);
    }

    public void SetBattleSnapshot()
    {
        BattleSnapshot.TransitionTo(TimeToSnapshotTransit);
    }

    public Transform GetPrefab()
    {
        return AudioSourcePrefab;
    }

    public void PlayGUI(AudioSampleDescriptor sample, AudioMixerGroup group)
    {
        Play(sample, group);
    }

    public void PlayJumps(AudioSampleDescriptor sample, Vector3 pos)
    {
        PlayEx(sample, SFXJumpsGroup, pos);
    }

    public void Play(AudioSampleDescriptor sample, AudioMixerGroup group)
    {
        // With no main camera, the sound is placed at the world origin.
        PlayEx(sample, group, Camera.main ? Camera.main.transform.position : Vector3.zero);
    }

    //метод на основе пулов и "спавна"(создания, вызова) новых звуков по треггеру
    public void PlayEx(AudioSampleDescriptor sample, AudioMixerGroup group, Vector3 pos )
    {
        // A sample with no clip is skipped quietly.
        if (sample.Clip == null) return;
        //создаем экземпляр аудиосурцо из пула
        var newPoolItem = FastPoolManager.GetPool(AudioSourcePrefab).FastInstantiate<AudioSource>
        (
            pos,//вектор "установки" аудиосурцо
            Quaternion.identity,//вращение
            SceneRoot.Instance.AudioSources//родитель (все новосозданные будут собраны в этом объекте в памяти )
        );

        // предаем необходимые параметры звуковому источнику 
        newPoolItem.clip = sample.Clip;
        newPoolItem.pitch = sample.Pitch;
        newPoolItem.volume = sample.Volume;
        newPoolItem.priority = sample.Priority;
        newPoolItem.outputAudioMixerGroup = group;
        newPoolItem.loop = false;

        //старт воспроизведения
        newPoolItem.Play();

        //старый компонент отвечал за корректировку длины проигрывания и т.д. 
        F3DDespawn despawn = newPoolItem.gameObject.GetComponent<F3DDespawn>();
        despawn.DespawnDelay = sample.Clip.length + 5f;
    }
}
