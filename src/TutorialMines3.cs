/*
 * Follows TutorialMines2 once that step's tap has set done and the level-2 boss of a no-prestige
 * game is alive in a boss fight. It then counts down delay and shows a panel whose tap removes the
 * minefield. The step finishes on reaching level 3. A death resets the countdown to 5 seconds and
 * returns the step to Wait.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMines3 : TutorialStepBase
{
    public TutorialMines2 PrevStep;
    public GameObject InfoPanel;
    public MineField minefield;
    public float delay;
    bool done;

    protected override bool CheckTrigger()
    {
        bool step = PrevStep.done;
        bool level_two = Engine.Instance.world.CurrentLevel == 2;
        bool new_game = Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0;
        bool isBoss = Engine.Instance.CurrentState == Engine.JourneyStates.BossFight;
        bool fight = isBoss && Engine.Instance.world.GetCurrentLevel().Boss.isAlive();
        bool guard = step && level_two && new_game && isBoss && fight;
        if (guard)
        {
            // Counts down with scaled time and only while the guard holds. The start value is the
            // inspector value, and 5 after any death.
            delay -= Time.deltaTime;
        }
        return guard && (delay <= 0.0f) && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
        Engine.Instance.Player.dispatcher.AddListener(OnPlayerDie);
    }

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
        minefield.RemoveField();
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
            delay = 5;
            done = false;
            state = States.Wait;
        }
    }
}
