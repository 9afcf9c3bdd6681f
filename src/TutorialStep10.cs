/*
 * A tutorial step that shows a panel when a local load puts the player on level 1 with zero
 * progress. The load listener sets the trigger, and the panel appears once no tutorial layer is
 * up. Its tap reports the step and finishes it.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep10 : TutorialStepBase
{
    bool done;
    bool trigger;
    public GameObject TutorialPanel;

    protected override bool CheckTrigger()
    {
        return trigger && !TutorialUILayer.UILayerIsOn;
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
        TutorialPanel.SetActive(true);
        UILayer.Init(() => { Click(); }, 0.5f, null);
    }

    void Click()
    {
        StatEngine.Instance.TutorialStep(StepNum + 100);
        TutorialPanel.SetActive(false);
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }

    void EngineSupportEventHandler(int e)
    {
        if (e == (int)EngineSupportClass.EventTypes.AfterLocalLoad)
        {
            bool level_one = Engine.Instance.world.CurrentLevel == 1;
            bool no_progress = Engine.Instance.world.GetCurrentLevel().Progress == 0;

            // Both conditions are checked only at load time. A later load with progress does not
            // clear a trigger that is already set.
            if(level_one && no_progress)
            {
                this.trigger = true;
            }
        }
    }
}
