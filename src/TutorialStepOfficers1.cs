/*
 * Leads the player to spend officer medals once any are held. It opens the fleet panel, goes
 * through the skills and officers tabs, picks the first officer, presses upgrade and closes. Each
 * tap is registered from the previous one, and the final close marks the step done.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class TutorialStepOfficers1 : TutorialStepBase
{
    private bool done = false;
    public Button FleetPanelButton;
    public GameObject FleetPanel;
    public Button SkillsTab;
    public Button OfficersTab;
    public Button FirstOfficer;
    public Button OfficerUpgradeButton;
    public Button CloseButton;

    protected override bool CheckTrigger()
    {
        return GameLogicEngine.Engine.Instance.Player.OfficerMedals.Get() > 0 && !TutorialUILayer.UILayerIsOn && !TimeTool.isPauseOn();
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
    }

    protected override void OnStepTrigger()
    {
        // If the fleet panel is closed, the fleet button is highlighted first and +1 is reported.
        // If it is already open, +9 is reported and the chain jumps straight to Click1.
        if (!FleetPanel.activeSelf)
        {
            StatEngine.Instance.TutorialStep(this.StepNum + 1);
            UILayer.Init(() => Click1(), 0.5f, FleetPanelButton.transform as RectTransform);
        }
        else
        {
            StatEngine.Instance.TutorialStep(this.StepNum + 9);
            Click1();
        }
    }
    private void Click1()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        // The fleet button is pressed in both cases, including when the panel was already open.
        FleetPanelButton.onClick.Invoke();

        // The skills tab is pressed before the officers tab is highlighted.
        SkillsTab.onClick.Invoke();
        UILayer.Init(() => Click2(), 0.5f, OfficersTab.transform as RectTransform);
    }

    private void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 200);
        OfficersTab.onClick.Invoke();
        // Selecting the first officer here gives the upgrade button a target before it is
        // highlighted.
        FirstOfficer.onClick.Invoke();

        UILayer.Init(() => Click3(), 0.5f, OfficerUpgradeButton.transform as RectTransform);
    }
    private void Click3()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 300);
        OfficerUpgradeButton.onClick.Invoke();
        UILayer.Init(() => Click4(), 0.5f, CloseButton.transform as RectTransform);
    }
    private void Click4()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 400);
        CloseButton.onClick.Invoke();

        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
}
