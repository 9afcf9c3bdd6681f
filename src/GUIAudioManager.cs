/*
 * Plays interface sounds by mapping a channel to one of AudioManager's mixer groups and handing
 * the sample and that group to AudioManager.PlayGUI, so nothing is played in this class itself.
 * Play needs a GUIAudioManager and an AudioManager.Instance in the scene. Apart from the samples
 * set in the Inspector, the only state is the cached instance.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Interface sounds: holds the samples the screens name and plays a sample through AudioManager
/// on the mixer group of its channel.
/// </summary>
public class GUIAudioManager : MonoBehaviour
{
    /// <summary>
    /// GetGroup reads this value to pick the mixer group. Common is its default branch, so a value
    /// added here without a case there plays on the common group.
    /// </summary>
    public enum Chanel
    {
        Common,
        Congratulations,
        ResourcesBlow,
        ResourcesArrive,
        Music
    }

    /// <summary>
    /// Only the Instance getter fills this field, and it is never set in Awake, so it stays null
    /// until Instance is first read.
    /// </summary>
    private static GUIAudioManager _instance;
    public static GUIAudioManager Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so a destroyed manager
            // leads to a new search. FindObjectOfType returns null when no active instance exists,
            // and in that case the search runs again on every later read until one is found.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUIAudioManager>();
            }

            return _instance;
        }
    }

    // Serialized samples are never null in the engine, so each starts as an empty sample.
    [Header("Battle")]
    public AudioSampleDescriptor BossButtonShow = new AudioSampleDescriptor();
    public AudioSampleDescriptor CallTheBossButton = new AudioSampleDescriptor();
    public AudioSampleDescriptor FinishLevel = new AudioSampleDescriptor();
    public AudioSampleDescriptor PlayerZeroHP = new AudioSampleDescriptor();
    public AudioSampleDescriptor SkillChange = new AudioSampleDescriptor();

    [Header("Congratulations")]
    public AudioSampleDescriptor CongratulationAchievements = new AudioSampleDescriptor();
    public AudioSampleDescriptor CongratulationAdsChest = new AudioSampleDescriptor();
    public AudioSampleDescriptor CongratulationBossBox = new AudioSampleDescriptor();
    public AudioSampleDescriptor CongratulationLevelUp = new AudioSampleDescriptor();
    public AudioSampleDescriptor CongratulationPrestige = new AudioSampleDescriptor();
    public AudioSampleDescriptor DefaultReward = new AudioSampleDescriptor();
    public AudioSampleDescriptor NewNotification = new AudioSampleDescriptor();
    public AudioSampleDescriptor WelcomeScreen = new AudioSampleDescriptor();
    public AudioSampleDescriptor PrestigeCutScene = new AudioSampleDescriptor();

    [Header("Items and money")]
    public AudioSampleDescriptor ChangeItemBonus = new AudioSampleDescriptor();
    public AudioSampleDescriptor ItemActivation = new AudioSampleDescriptor();
    public AudioSampleDescriptor ItemDiscovered = new AudioSampleDescriptor();
    public AudioSampleDescriptor ItemSold = new AudioSampleDescriptor();
    public AudioSampleDescriptor MoneySpend = new AudioSampleDescriptor();
    public AudioSampleDescriptor NoMoney = new AudioSampleDescriptor();
    public AudioSampleDescriptor MuchGems = new AudioSampleDescriptor();
    public AudioSampleDescriptor MuchMoney = new AudioSampleDescriptor();
    public AudioSampleDescriptor MuchRP = new AudioSampleDescriptor();
    public AudioSampleDescriptor MuchXP = new AudioSampleDescriptor();

    [Header("Panels and tutorial")]
    public AudioSampleDescriptor PanelMovingClose = new AudioSampleDescriptor();
    public AudioSampleDescriptor PanelMovingOpen = new AudioSampleDescriptor();
    public AudioSampleDescriptor TabsSwitch = new AudioSampleDescriptor();
    public AudioSampleDescriptor TutorialCircle = new AudioSampleDescriptor();
    public AudioSampleDescriptor TutorialPanel = new AudioSampleDescriptor();

    /// <summary>
    /// Each call reads AudioManager.Instance twice, once inside GetGroup for the mixer group and
    /// once here for PlayGUI.
    /// </summary>
    public void Play(AudioSampleDescriptor sample, Chanel chanel)
    {
        AudioManager.Instance.PlayGUI(sample, GetGroup(chanel));
    }

    AudioMixerGroup GetGroup(Chanel chanel)
    {
        // For example, Chanel.ResourcesBlow returns GuiBlowGroup. Chanel.Common and any value
        // without a case, such as an out-of-range integer cast to Chanel, fall to default and get
        // GuiCommonGroup.
        switch (chanel)
        {
            case Chanel.Congratulations:
                return AudioManager.Instance.GuiCongratulationsGroup;
            case Chanel.ResourcesBlow:
                return AudioManager.Instance.GuiBlowGroup;
            case Chanel.ResourcesArrive:
                return AudioManager.Instance.GuiArriveGroup;
            // Music is the only channel routed to a group outside the Gui ones.
            case Chanel.Music:
                return AudioManager.Instance.MusicGroup;
            default:
                return AudioManager.Instance.GuiCommonGroup;
        }
    }
}
