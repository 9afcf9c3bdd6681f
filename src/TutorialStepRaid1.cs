/*
 * Runs the first raid tutorial as a chain of highlighted clicks: an intro panel, then the raid
 * panel button, the raid start button and the raid info start button, each pressed in code once
 * the player taps it. Each handler arms UILayer with the next one, so Click1 to Click4 always run
 * in that order, and done, set only by Click4, is what ProcessStep returns.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class TutorialStepRaid1 : TutorialStepBase
{
	#region Methods
	protected override bool CheckTrigger()
	{
		// Fires only on level 21 exactly, with the ship in battle, the location's TimePlayed above
		// 6, no tutorial layer up and no pause.
		return GameLogicEngine.Engine.Instance.world.CurrentLevel == 21 && (GameLogicEngine.Engine.Instance.Player.GetShipRoot().CurrentState == ShipRoot.ShipStates.Battle) && GameLogicEngine.Engine.Instance.Player.LocationStats.Get(GameLogicEngine.ActorStatistics.Items.TimePlayed) > 6 && !(TutorialUILayer.UILayerIsOn) && !(TimeTool.isPauseOn());
	}

	protected override void OnInit()
	{
	}

	protected override void OnStepDone(bool skip)
	{
		RaidPanelButton.interactable = true;
		
	}

	protected override void OnStepTrigger()
	{
		TutorialPanelRaid1.SetActive(true);
		// A null target lets a tap anywhere dismiss the intro panel once the half-second delay has
		// passed.
		UILayer.Init(() => Click1(), 0.5f, null);
	}

	private void Click1()
	{
		StatEngine.Instance.TutorialStep(StepNum+100);
		RaidPanelButton.interactable = true;
		TutorialPanelRaid1.SetActive(false);
        UILayer.Init(() => Click2(), 0.5f, RaidPanelButton.transform as RectTransform);
	}

    private void Click2()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        RaidPanelButton.onClick.Invoke();
        RaidStartButton.interactable = true;
        UILayer.Init(() => Click3(), 0.5f, RaidStartButton.transform as RectTransform);
    }

    private void Click3()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        RaidStartButton.onClick.Invoke();
        UILayer.Init(() => Click4(), 0.5f, RaidInfoStartButton.transform as RectTransform);
    }

    private void Click4()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        RaidInfoStartButton.onClick.Invoke();
        Raid_Panel.Close();
        done = true;
    }

	protected override bool ProcessStep()
	{
		return done;
	}
	#endregion

	#region Fields
	bool done;
    public GameObject TutorialPanelRaid1;
    public RaidPanel Raid_Panel;
    public Button RaidPanelButton;
    public Button RaidStartButton;
    public Button RaidInfoStartButton;
	#endregion
}
