/*
 * A tutorial step that triggers at once and reports completion on its first check, with no hooks
 * and nothing shown.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;
using TMPro;

public class TutorialStep1 : TutorialStepBase
{
    protected override bool CheckTrigger()
    {
        return true;
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
    }

    protected override void OnStepTrigger()
    {

    }

    protected override bool ProcessStep()
    {
        return true;
    }
}
