/*
 * Reports a stats step the first time a frame sees LevelsRun equal to LevelRun with the tutorial
 * layer off. ProcessStep returns true, so the step finishes on the next frame with no prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class TutorialStepLevelComplete : TutorialStepBase
{
    public int LevelRun;

    protected override bool CheckTrigger()
    {
        // The check uses equality; for example, with LevelRun 3 the step can fire only while
        // LevelsRun is exactly 3.
        return GameLogicEngine.Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) == this.LevelRun && !TutorialUILayer.UILayerIsOn;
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
