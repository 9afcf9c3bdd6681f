/*
 * Points a first-run player at a nearby wreck of LookingType and has them start tracking it.
 * CheckTrigger picks a candidate marker and counts delay down; the step then shows an info panel,
 * highlights that marker on the next tap, and Click2 starts tracking it. ProcessStep finishes only
 * once done is set and the world has reached level 2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepSalvaging : TutorialStepBase
{
	#region Methods
	protected override bool CheckTrigger()
	{
        ShipRoot ship = GameLogicEngine.Engine.Instance.Player.GetShipRoot();
        bool level = GameLogicEngine.Engine.Instance.world.CurrentLevel >= 1;
        bool first_run = (GameLogicEngine.Engine.Instance.Player.TotalStats.Get(GameLogicEngine.ActorStatistics.Items.Prestiges) == 0) ? true : false;
        bool battle = (ship.CurrentState == ShipRoot.ShipStates.Battle) ? true : false;

        for (int i = 0; i < WrackInfoMarker.Markers.Count; i++)
        {
            float dist = (ship.transform.position - WrackInfoMarker.Markers[i].itsWrack.transform.position).sqrMagnitude;
            // Squared distances are compared, so 400 and 2025 bound the real distance to 20 to 45
            // units: a wreck 30 units away (900) passes, one 50 away (2500) does not.
            bool dist_ok = (dist >= 400 * 1) && (dist <= 225 * 9) ? true : false;
            bool not_tracked = !(WrackInfoMarker.Markers[i].itsWrack.Tracked) ? true : false;
            bool type = (WrackInfoMarker.Markers[i].itsWrack.Type == LookingType) ? true : false;

            if (dist_ok && type && not_tracked)
                {
                    // Moving to a different marker adds one second to delay, putting the trigger
                    // off each time the candidate changes.
                    if (WorkMarker != null && WorkMarker != WrackInfoMarker.Markers[i])
                    {
                        delay += 1;
                    }
                    // WorkMarker is not cleared when nothing is in range, so an earlier pick stays
                    // the candidate.
                    WorkMarker = WrackInfoMarker.Markers[i];
                    break;
                }
        }

        if (level && first_run && battle && WorkMarker != null)
        {
            delay -= Time.deltaTime;
        }

        return level && first_run && battle && WorkMarker != null && (delay <= 0) && !(TutorialUILayer.UILayerIsOn) && !(TimeTool.isPauseOn());
	}

	protected override void OnInit()
	{
	}

	protected override void OnStepDone(bool skip)
	{
	}

	protected override void OnStepTrigger()
	{
		UILayer.Init(() => Click(), 0.5f, null);
		InfoPanel.SetActive(true);
	}

	private void Click()
	{
		StatEngine.Instance.TutorialStep(StepNum+100);
		InfoPanel.SetActive(false);
        UILayer.Init(() => Click2(), 0.5f, WorkMarker.transform as RectTransform);
	}

    private void Click2()
    {
		StatEngine.Instance.TutorialStep(StepNum+200);
        WorkMarker.StartTrack();
        done = true;
	}

	protected override bool ProcessStep()
	{
		return done && GameLogicEngine.Engine.Instance.world.CurrentLevel >= 2;
	}
	#endregion

	#region Fields
	bool done;
    private WrackInfoMarker WorkMarker;
    public GameObject InfoPanel;
    public Wreck.Types LookingType;
    public float delay = 0;
	#endregion
}
