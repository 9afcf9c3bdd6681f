/*
 * Polls level 0 for progress 9 or more, waits out delay in unscaled time, and then shows a
 * tutorial panel that closes on one tap. OnInit hides the progress bar and the tutorial-level
 * indicator, and OnStepDone shows them again. Any level other than 0 ends the step at once.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep6 : TutorialStepBase
{
    private bool trigger = false;
    private bool done = false;
    public GameObject ProgressBar;
    public GameObject TutorialLevelIndicator;
    public GameObject TutorialPanel;
    public float delay;


    protected override bool CheckTrigger()
    {
        var level_zero = GameLogicEngine.Engine.Instance.world.CurrentLevel == 0;
        var enough_progress = GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress >= 9;
        if (level_zero && enough_progress)
        {

            // Unscaled time keeps the countdown running even when the time scale changes; it falls
            // only on frames where the progress condition holds.
            delay -= Time.unscaledDeltaTime;
        }
        // This check comes after the countdown. On a level other than 0 the step ends and is never
        // shown.
        if (GameLogicEngine.Engine.Instance.world.CurrentLevel != 0)
        {
            DoneState();
            return false;
        }
        return level_zero && enough_progress && delay <= 0 && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
        ProgressBar.SetActive(false);
        TutorialLevelIndicator.SetActive(false);
    }

    protected override void OnStepDone(bool skip)
    {
        // This also runs when DoneState skips the step, so the bar and indicator come back in
        // either case.
        TutorialLevelIndicator.SetActive(true);
        ProgressBar.SetActive(true);
    }

    protected override void OnStepTrigger()
    {
        TutorialPanel.SetActive(true);
        UILayer.Init(() => Click(), 0.5f, null);
    }

    private void Click()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        TutorialPanel.SetActive(false);
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
}
