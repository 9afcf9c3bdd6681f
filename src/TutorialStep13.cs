/*
 * A tutorial step that shows a closing panel after TutorialStep12, once Step12's object is
 * inactive and that step has set PrevStepTrigger. If Step12 is inactive without the flag, the step
 * marks itself done and shows nothing.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep13 : TutorialStepBase
{
    bool done;
    public GameObject Step12;
    public GameObject TutorialPanel;
    [HideInInspector]
    public bool PrevStepTrigger;

    protected override bool CheckTrigger()
    {
        if (Step12.activeSelf == false && PrevStepTrigger == false)
        {
            done = true;
        }

        return PrevStepTrigger && (Step12.activeSelf == false) && !TutorialUILayer.UILayerIsOn;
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
}
