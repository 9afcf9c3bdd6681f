/*
 * Prompts the player to call the boss once level 0's progress is done. The step is armed either by
 * polling or by the world's LevelReadyForBoss event, and then waits out delay in unscaled time. It
 * fires only while the ship is in battle and the to-battle button is active. Two taps follow: the
 * panel, then a highlight on the button, which calls the boss and hides the button. The step stays
 * in Process until the world has moved past level 0.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class TutorialStep7 : TutorialStepBase
{
    private bool trigger = false;
    private bool done = false;
    public RectTransform ToBattleButton;
    public GameObject TutorialPanel;
    public LevelProgress ProgressInfoController;


    public float delay;

    protected override bool CheckTrigger()
    {
        var in_battle = GameLogicEngine.Engine.Instance.Player.GetShipRoot().CurrentState == ShipRoot.ShipStates.Battle;

        // The trigger is set by polling and by the LevelReadyForBoss event, so either one is enough.
        if (GameLogicEngine.Engine.Instance.world.CurrentLevel == 0 && GameLogicEngine.Engine.Instance.world.GetCurrentLevel().isProgressDone())
        {
            trigger = true;
        }

        // Once armed, the countdown keeps running even while the ship is out of battle, so the
        // prompt can appear the moment battle resumes.
        if (this.trigger)
        {
            this.delay -= Time.unscaledDeltaTime;
        }

        // activeSelf checks only the button's own flag, not whether its parents are active.
        return in_battle && trigger && this.delay <= 0 && ToBattleButton.gameObject.activeSelf && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
        GameLogicEngine.Engine.Instance.world.dispatcher.AddListener(WorldLevelEventsHandler);
    }

    protected override void OnStepDone(bool skip)
    {
        GameLogicEngine.Engine.Instance.world.dispatcher.RemoveListener(WorldLevelEventsHandler);
    }

    protected override void OnStepTrigger()
    {
        TutorialPanel.SetActive(true);
        UILayer.Init(() => Click1(), 0.5f, null);
    }

    private void Click1()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        TutorialPanel.SetActive(false);

        UILayer.Init(() => Click2(), 0.5f, ToBattleButton);
    }

    private void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        this.ProgressInfoController.CallTheBoss();
        // Hiding the button here keeps the player from calling the boss a second time.
        ToBattleButton.gameObject.SetActive(false);
        done = true;
    }

    protected override bool ProcessStep()
    {
        // A tap alone is not enough: done waits until CurrentLevel is above 0, for example after
        // the boss fight moves the world to level 1.
        return done && GameLogicEngine.Engine.Instance.world.CurrentLevel > 0;
    }

    void WorldLevelEventsHandler(int e)
    {
        if (e == (int)World.EventTypes.LevelReadyForBoss)
        {
            var level_zero = GameLogicEngine.Engine.Instance.world.CurrentLevel == 0;
            if (level_zero)
            {
                trigger = true;
            }
        }
    }
}
