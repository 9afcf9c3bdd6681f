/*
 * Shows one info panel on a fresh level-0 scene and finishes after a single tap. It is armed by
 * the same NewLevelSceneStart check as step 2, but it has no delay.
 */
using UnityEngine;

public class TutorialStep3 : TutorialStepBase
{
    bool trigger = false;
    private bool done = false;
    public GameObject InfoPanel;

    protected override bool CheckTrigger()
    {
        // There is no countdown here, so the step fires on the first frame in which it is armed,
        // the tutorial layer is off and the game is not paused.
        return trigger && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
        EngineSupportClass.dispatcher.AddListener(EngineSupportEventHandler);
    }

    protected override void OnStepDone(bool skip)
    {
        EngineSupportClass.dispatcher.RemoveListener(EngineSupportEventHandler);
        // The panel is hidden here rather than in Click, so it also closes when DoneState ends the
        // step without a tap.
        InfoPanel.SetActive(false);
    }

    protected override void OnStepTrigger()
    {
        UILayer.Init(() => Click(), 0.5f, null);
        InfoPanel.SetActive(true);
    }

    private void Click()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        // Only sets the flag; the base Update sees it on its next Process frame and completes the
        // step.
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }

    void EngineSupportEventHandler(int e)
    {
        if (e == (int)EngineSupportClass.EventTypes.NewLevelSceneStart)
        {
            var level_zero = GameLogicEngine.Engine.Instance.world.CurrentLevel == 0;
            var no_progress = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress == 0;
            if (level_zero && no_progress)
            {
                trigger = true;
            }
        }
    }
}
