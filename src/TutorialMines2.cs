/*
 * A tutorial step for the level-2 boss of a game with no prestiges. When the boss is in battle at
 * half health or less, it shows a panel whose tap switches the minefield to new_layer. The step
 * completes only on reaching level 3 after that tap; a death clears done and returns state to
 * Wait. Before each local write on level 2, the minefield is rebuilt on start_layer unless the
 * step is disabled. TutorialMines3 reads done.
 */
using UnityEngine;
using GameLogicEngine;

public class TutorialMines2 : TutorialStepBase
{
    public GameObject InfoPanel;
    public MineField minefiled;
    public LayerMask start_layer;
    public LayerMask new_layer;
    [HideInInspector]
    public bool done;

    protected override bool CheckTrigger()
    {
        bool level_two = Engine.Instance.world.CurrentLevel == 2;
        bool new_game = Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0;
        bool isBoss = Engine.Instance.CurrentState == Engine.JourneyStates.BossFight;
        bool fight = isBoss && Engine.Instance.world.GetCurrentLevel().Boss.GetShipRoot().CurrentState == ShipRoot.ShipStates.Battle;
        // The chain of && means the boss is queried only during a boss fight. Example: 0.5 passes
        // and 0.51 does not.
        bool half = fight && Engine.Instance.world.GetCurrentLevel().Boss.GetHpPercent() <= 0.5f;
        bool guard = level_two && new_game && isBoss && fight && half;
        return guard && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }
    protected override void OnInit()
    {
        Engine.Instance.Player.dispatcher.AddListener(OnPlayerDie);
        EngineSupportClass.dispatcher.AddListener(OnSwitchLevel);
    }

    /// <summary>
    /// Only the death listener is removed; the level-switch listener stays registered.
    /// </summary>
    protected override void OnStepDone(bool skip)
    {
        Engine.Instance.Player.dispatcher.RemoveListener(OnPlayerDie);
    }

    protected override void OnStepTrigger()
    {
        UILayer.Init(() => { Click(); }, 0.5f, null);
        InfoPanel.SetActive(true);
    }

    void Click()
    {
        StatEngine.Instance.TutorialStep(StepNum + 100); 
        InfoPanel.SetActive(false);
        minefiled.SwitchMines(new_layer);
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done && Engine.Instance.world.CurrentLevel == 3;
    }

    void OnPlayerDie(int msg)
    {
        PlayerActor.EventTypes ev = (PlayerActor.EventTypes)msg;
        if (ev == PlayerActor.EventTypes.Died)
        {
            done = false;
            // Undoes the tap, so the panel can show again in the next attempt.
            state = States.Wait;
        }
    }

    void OnSwitchLevel(int msg)
    {
        EngineSupportClass.EventTypes ev = (EngineSupportClass.EventTypes)msg;
        if (ev == EngineSupportClass.EventTypes.BeforeLocalWrite)
        {
            bool level_two = Engine.Instance.world.CurrentLevel == 2;
            bool new_game = Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0;

            if (level_two && new_game && !this.isDisabled)
            {
                // The old field is removed first, so the rebuild leaves a single field on
                // start_layer.
                minefiled.RemoveField();
                minefiled.BuildMineField(start_layer);
            }
        }
    }
}
