/*
 * A tutorial step that shows an info panel after a local load lands on level 2 of a game with no
 * prestiges. The load event sets a flag, and the step fires once no tutorial layer is up. A tap on
 * the panel reports the step and finishes it. The load listener is removed when the step is done.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMines1 : TutorialStepBase
{
    bool trigger;
    public GameObject InfoPanel;
    bool done;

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
        UILayer.Init(() => { Click(); }, 0.5f, null);
        InfoPanel.SetActive(true);
    }

    void Click()
    {
        StatEngine.Instance.TutorialStep(StepNum + 100);
        InfoPanel.SetActive(false);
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
            bool level_two = Engine.Instance.world.CurrentLevel == 2;
            bool new_game = Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) == 0;

            if (level_two && new_game)
            {
                // The flag is never cleared here, so a later load elsewhere leaves it set.
                this.trigger = true;
            }
        }
    }
}
