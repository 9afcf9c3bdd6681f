/*
 * Once TutorialStepShield2 has handed over, its object is inactive and the inventory is closed on
 * level 2, shows one panel and finishes on the next tap. With no handover and that object
 * inactive, it marks itself done instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepShield3 : TutorialStepBase
{
    #region Methods
    protected override bool CheckTrigger()
    {
        if (!PrevStepTrigger && !TutorialStep.gameObject.activeSelf)
        {
            done = true;
        }
        return PrevStepTrigger && !TutorialStep.gameObject.activeSelf && !Inventory.isOpen() && GameLogicEngine.Engine.Instance.world.CurrentLevel == 2 && !(TutorialUILayer.UILayerIsOn);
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
        // No target rect, so a tap anywhere after the delay closes the panel.
        UILayer.Init (() => Click(), 0.5f, null);
    }

    void Click()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        TutorialPanel.SetActive(false);
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
    #endregion

    #region Fields

    public TutorialStepShield2 TutorialStep;
    public InventoryPanel Inventory;
    bool done;
    public GameObject TutorialPanel;
    [HideInInspector]
    public bool PrevStepTrigger;
    #endregion
}
