/*
 * Runs the second tutorial prompt on a fresh level-0 scene. The engine event handler arms it, and
 * CheckTrigger then counts the delay down until no other tutorial layer is shown and the game is
 * not paused. Two chained taps follow: the info panel, then a highlight on Helper.
 */
using GameLogicEngine;
using UnityEngine;

public class TutorialStep2 : TutorialStepBase
{
    private bool trigger = false;
    public float delay;
    public GameObject InfoPanel;
    public RectTransform Helper;
    private bool done = false;

    protected override bool CheckTrigger()
    {
        // The countdown starts only after the event has armed the step, and it keeps falling while
        // the other conditions hold it back. Time.deltaTime is scaled time.
        if (trigger)
        {
            delay -= Time.deltaTime;
        }

        return trigger && delay <= 0 && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
        EngineSupportClass.dispatcher.AddListener(EngineSupportEventHandler);
    }

    protected override void OnStepDone(bool skip)
    {
        EngineSupportClass.dispatcher.RemoveListener(EngineSupportEventHandler);
    }

    protected override void OnStepTrigger()
    {
        UILayer.Init(() => Click(), 0.5f, null);
        InfoPanel.SetActive(true);
    }

    private void Click()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        InfoPanel.SetActive(false);
        // The next tap is registered with Helper as its target, so the second prompt points at
        // that rect instead of a free screen tap.
        UILayer.Init(() => Click2(), 0.5f, Helper);
    }

    private void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 200);
        // Calls PlayerCommand.Update directly, outside Unity's own loop, before the step is marked
        // done.
        FindObjectOfType<PlayerCommand>().Update();
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }

    /// <summary>
    /// Arms the step only when a new scene starts on level 0 with zero progress, so re-entering a
    /// level with progress does not start it.
    /// </summary>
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
