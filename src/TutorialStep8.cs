/*
 * Shows one panel once the world reaches level 1 and delay has run out, and finishes on a single
 * tap.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class TutorialStep8 : TutorialStepBase
{
    private bool trigger = false;
    private bool done = false;
    public GameObject TutorialPanel;
    public float delay;

    protected override bool CheckTrigger()
    {
        // The flag is recomputed each frame rather than latched. The delay only falls on level-1
        // frames and is never reset, so time spent there adds up.
        trigger = GameLogicEngine.Engine.Instance.world.CurrentLevel == 1;

        if (trigger)
        {
            delay -= Time.unscaledDeltaTime;
        }
        return trigger && this.delay <= 0 && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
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
