/*
 * Drives the level HUD: the kill-progress bar with its remaining count, the boss HP bar, and the
 * button that summons the boss. It reacts to engine state events (new level, travel to boss, boss
 * fight, death) and to world level events (progress update, progress done, ready for boss) by
 * toggling those widgets. Calling the boss can first open an inventory reminder, based on
 * BossComplexity's rating, before the engine starts the fight. Both listeners are added in Start
 * and removed in OnDestroy.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{
    public EnergyBar level_progress_bar;
    public TMPro.TextMeshProUGUI level_progress_text;
    public EnergyBar boss_hp_bar;
    public Button CallTheBossButton;
    public TutorialStep7 TutorStep;
    public ParticleSystem LevelProgressDoneEffect;

    [Header("Boss reminder")]
    public GameObject TutorialObject;
    public Button InventoryButton;
    public BossComplexity Complexity;

    // Use this for initialization
    void Start()
    {
        GameLogicEngine.Engine.Instance.dispatcher.AddListener(EngineEventsHandler);
        GameLogicEngine.Engine.Instance.world.dispatcher.AddListener(WorldLevelEventsHandler);
        UpdateProgress();
    }

    void OnDestroy()
    {
        GameLogicEngine.Engine.Instance.dispatcher.RemoveListener(EngineEventsHandler);
        GameLogicEngine.Engine.Instance.world.dispatcher.RemoveListener(WorldLevelEventsHandler);
    }

    // Update is called once per frame
    void Update()
    {
        // Polled only while visible; the button is locked while player HP is zero or below.
        if (CallTheBossButton.gameObject.activeInHierarchy)
            CallTheBossButton.interactable = GameLogicEngine.Engine.Instance.Player.GetHP() > 0;
    }

    void EngineEventsHandler(int event_type)
    {
        switch ((GameLogicEngine.Engine.EventTypes)event_type)
        {
            case GameLogicEngine.Engine.EventTypes.NewLevel:
                level_progress_bar.gameObject.SetActive(true);
                CallTheBossButton.gameObject.SetActive(false);
                break;
            case GameLogicEngine.Engine.EventTypes.TravelToBoss_EnterState:
                CallTheBossButton.gameObject.SetActive(false);
                break;
            case GameLogicEngine.Engine.EventTypes.BossFight_EnterState:
                boss_hp_bar.gameObject.SetActive(true);
                CallTheBossButton.gameObject.SetActive(false);
                break;
            case GameLogicEngine.Engine.EventTypes.BossFight_EndState:
                boss_hp_bar.gameObject.SetActive(false);
                break;
            case GameLogicEngine.Engine.EventTypes.Death_EndState:
                // After a death on a boss level whose progress is done, the boss button returns
                // instead of the bar; otherwise the bar returns.
                if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isProgressDone() &&
                    GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isBossLevel())
                {
                    level_progress_bar.gameObject.SetActive(false);
                    CallTheBossButton.gameObject.SetActive(true);
                }
                else
                {
                    CallTheBossButton.gameObject.SetActive(false);
                    level_progress_bar.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    void UpdateProgress()
    {
        int progress = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress;
        int max_progress = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().MaxProgress;
        // On level 0 both values drop by 9; for example, progress 12 of 29 shows 3 of 20 with 17
        // left.
        if (GameLogicEngine.Engine.Instance.world.CurrentLevel == 0)
        {
            progress -= 9;
            max_progress -= 9;            
        }

        // The effect fires only when the adjusted progress is exactly 20, not on other values.
        if (progress == 20)
        {
            LevelProgressDoneEffect.Play(true);
        }

        level_progress_bar.SetValueMax(max_progress);
        level_progress_bar.SetValueCurrent(progress);
        // Clamped so overfilled progress shows 0 rather than a negative count.
        int to_kill = Mathf.Max(0, max_progress - progress);
        level_progress_text.text = GameLogicEngine.EngineUtilities.ConvertToString(to_kill);
    }

    void WorldLevelEventsHandler(int event_type)
    {
        switch ((GameLogicEngine.World.EventTypes)event_type)
        {
            case GameLogicEngine.World.EventTypes.LevelProgressDone:
                // The bar hides only if the level confirms progress is done; the effect and sound
                // play either way.
                if (GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isProgressDone())
                {
                    level_progress_bar.gameObject.SetActive(false);
                }

                LevelProgressDoneEffect.Play(true);
                GUIAudioManager.Instance.Play(GUIAudioManager.Instance.FinishLevel, GUIAudioManager.Chanel.Common);
                break;
            case GameLogicEngine.World.EventTypes.LevelReadyForBoss:
                // Runs as a coroutine so the two-second delay does not block the handler.
                Timing.RunCoroutine(ChangeStateOnBossButton());
                break;
            case GameLogicEngine.World.EventTypes.LevelProgressUpdate:
                UpdateProgress();
                break;
            default:
                break;
        }
    }

    IEnumerator<float> ChangeStateOnBossButton()
    {
        // Skipped if the effect is already playing or the bar is already hidden, so a
        // LevelProgressDone effect is not replayed.
        if (!LevelProgressDoneEffect.isPlaying && level_progress_bar.gameObject.activeSelf)
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.BossButtonShow, GUIAudioManager.Chanel.Common);
            LevelProgressDoneEffect.Play(true);
        }

        yield return Timing.WaitForSeconds(2.0f);

        if (level_progress_bar.gameObject.activeSelf)
        {
            level_progress_bar.gameObject.SetActive(false);
        }

        // After the wait, the button appears only outside a boss fight and only if it is not
        // already shown.
        if (GameLogicEngine.Engine.Instance.CurrentState != GameLogicEngine.Engine.JourneyStates.BossFight && !CallTheBossButton.gameObject.activeSelf)
        {
            CallTheBossButton.gameObject.SetActive(true);
        }


    }

    public void CallTheBoss()
    {
        bool isStartEL = (GameLogicEngine.Engine.Instance.world.CurrentLevel > 0);
        bool noAbilityLevel = (GameLogicEngine.Engine.Instance.Player.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.Prestiges) == 0);
        // Matches BossComplexity's enum order: 2 is Hard and 3 is Impossible.
        bool is_boss_hard = Complexity.Complexity > 1;
        bool is_can_upgrade = GameLogicEngine.Engine.Instance.Player.PlayerInventory.isCanUpgrade(GameLogicEngine.Engine.Instance.Player.Money.Get());
        // The reminder needs all four: a level above 0, a zero Prestiges statistic, a Hard or
        // Impossible boss, and money enough for an upgrade.
        bool is_show_tutor = isStartEL && noAbilityLevel && is_boss_hard && is_can_upgrade;

        if (is_show_tutor)
        {
            TutorialObject.SetActive(true);
            // The tutorial callback closes the reminder and presses the inventory button; the boss
            // is still called below either way.
            TutorialStepBase.UILayer.Init(() => { Click(); }, 0.5f, null);
        }
        
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.CallTheBossButton, GUIAudioManager.Chanel.Common);
        GameLogicEngine.Engine.Instance.CallTheBoss();
    }

    void Click()
    {
        TutorialObject.SetActive(false);
        InventoryButton.onClick.Invoke();
    }
}
