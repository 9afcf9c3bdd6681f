/*
 * Walks a player who has prestiged at least once and holds tokens to the raid store: an intro
 * panel, then the raid panel button, then the store tab, each pressed in code when the highlighted
 * spot is tapped. Each click handler arms UILayer with the next one, and Click3 sets done, which
 * ProcessStep returns. OnInit also listens to the pre-token account and records its balance on
 * each Add event.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;
using GameLogicEngine;

public class TutorialStepRaid2 : TutorialStepBase
{
	#region Methods
	protected override bool CheckTrigger()
	{
        return ((Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.Prestiges) > 0) && (Engine.Instance.Player.Tokens.Get() > 0) && !(TutorialUILayer.UILayerIsOn));
	}

	protected override void OnInit()
	{
		GameLogicEngine.Engine.Instance.Player.PreTokens.dispatcher.AddListener(OnPreTokensEvents);
	}

	protected override void OnStepDone(bool skip)
	{
		RaidPanelButton.interactable = true;
		
	}

	private void Click1()
	{
		StatEngine.Instance.TutorialStep(StepNum+100);
		TutorialPanelRaid2.SetActive(false);
        UILayer.Init(() => Click2(), 0.5f, RaidPanelButton.transform as RectTransform);
	}

    private void Click2()
    {
        // Each click reports a different offset from StepNum (+100, +200, +300), unlike the first
        // raid step, which reports +100 for every click.
        StatEngine.Instance.TutorialStep(StepNum+200);
        RaidPanelButton.onClick.Invoke();
        UILayer.Init(() => Click3(), 0.5f, RaidStoreTab.transform as RectTransform);
    }

    private void Click3()
    {
		StatEngine.Instance.TutorialStep(StepNum+300);
        RaidStoreTab.onClick.Invoke();
        done = true;
    }

	protected override void OnStepTrigger()
	{
        RaidPanelButton.interactable = true;
		TutorialPanelRaid2.SetActive(true);
		UILayer.Init(() => Click1(), 0.5f, null);
	}

	protected override bool ProcessStep()
	{
		return done;
	}
	#endregion

    private double Tokens = 999999999;

    private void OnPreTokensEvents(int type)
    {
         // Only the pre-token account's Add event counts.
         if ((ActorAccount.EventTypes) (type) == ActorAccount.EventTypes.Add)
        {
            Tokens = Engine.Instance.Player.PreTokens.Get();
        }
    }

	#region Fields
	bool done;
    public GameObject TutorialPanelRaid2;
    public RaidPanel Raid_Panel;
    public Button RaidPanelButton;
    public Button RaidStoreTab;
	#endregion
}
