/*
 * Shows the offline panel once, after more than 6 levels have run, while the ship is in
 * maintenance and the location's played time exceeds 6. The step finishes on a single tap.
 */
using UnityEngine;
using GameLogicEngine;

public class TutorialStepOffline : TutorialStepBase
{
    private bool done = false;
    public GameObject TutorialPanelOffline;

    protected override bool CheckTrigger()
    {
        // Both thresholds are strict, so 7 levels run is the first count that qualifies. The pause
        // state is not checked.
        return GameLogicEngine.Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun) > 6 && GameLogicEngine.Engine.Instance.Player.GetShipRoot().CurrentState == ShipRoot.ShipStates.Maintenance && GameLogicEngine.Engine.Instance.Player.LocationStats.Get(GameLogicEngine.ActorStatistics.Items.TimePlayed) > 6 && !TutorialUILayer.UILayerIsOn;
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
    }

    protected override void OnStepTrigger()
    {
        TutorialPanelOffline.SetActive(true);
        UILayer.Init(() => Click1(), 0.5f, null);
    }
    private void Click1()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        TutorialPanelOffline.SetActive(false);

        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
}
