/*
 * Re-enables the info panels and hides the tutorial-level indicator once level 1 starts or shows
 * progress, with no prompt or tap of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class TutorialStep9 : TutorialStepBase
{
    private bool trigger = false;
    private bool done = false;

    public GameObject[] InfoPanels;
    public GameObject TutorialLevelindicator;


    protected override bool CheckTrigger()
    {
        // An armed trigger fires even while the tutorial layer is on or the game is paused. The
        // polled path needs level 1, progress above 0 and the layer off.
        return trigger || (GameLogicEngine.Engine.Instance.world.CurrentLevel == 1 && GameLogicEngine.Engine.Instance.world.GetCurrentLevel().Progress > 0 && !TutorialUILayer.UILayerIsOn);
    }

    protected override void OnInit()
    {
        EngineSupportClass.dispatcher.AddListener(EngineSupportEventsHandler);
    }

    protected override void OnStepDone(bool skip)
    {
        EngineSupportClass.dispatcher.RemoveListener(EngineSupportEventsHandler);
        foreach (var item in InfoPanels)
        {
            item.SetActive(true);
        }
        TutorialLevelindicator.SetActive(false);
    }

    protected override void OnStepTrigger()
    {
        // Completing in OnStepTrigger means the next Update finishes the step, two frames after
        // the trigger.
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }



    void EngineSupportEventsHandler(int e)
    {
        // NewLevelSceneStart on level 1 sets the trigger.
        if (e == (int)EngineSupportClass.EventTypes.NewLevelSceneStart && GameLogicEngine.Engine.Instance.world.CurrentLevel == 1)
        {
            trigger = true;
        }
    }
}
