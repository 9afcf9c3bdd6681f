/*
 * With the inventory open on level 2 and the armor upgrade affordable, highlights the active
 * item's upgrade button and presses it on tap, then highlights and presses the close button and
 * hands over to TutorialStepShield3.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;
using GameLogicEngine;

public class TutorialStepShield2 : TutorialStepBase
{
    #region Methods
    protected override bool CheckTrigger()
    {
        // With no handover from the previous step and its panel object inactive, the step marks
        // itself done without showing anything, so ProcessStep lets it finish.
        if (!PrevStepTrigger && !PrevTutorStep.activeSelf)
        {
            done = true;
        }
        return PrevStepTrigger && Inventory.isOpen() && GameLogicEngine.Engine.Instance.Player.PlayerInventory.Armor.UpgradePrice <= GameLogicEngine.Engine.Instance.Player.Money.Get() && GameLogicEngine.Engine.Instance.world.CurrentLevel == 2 && !PrevTutorStep.activeSelf && !(TutorialUILayer.UILayerIsOn);
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {

    }

    protected override void OnStepTrigger()
    {
        UpgradeButton = ShieldList.GetUpgradeButtonOfActiveItem();
        UILayer.Init(() => Click(), 0.5f, UpgradeButton);
    }

    void Click()
    {
		StatEngine.Instance.TutorialStep(StepNum+100);
        // Re-enables the close button that TutorialStepShield1 disabled, before the player is led
        // to it.
        this.CloseButton.GetComponent<Button>().interactable = true;
        UpgradeButton.GetComponent<Button>().onClick.Invoke();
        UILayer.Init(() => Click2(), 0.5f, CloseButton);
    }

    void Click2()
    {
		StatEngine.Instance.TutorialStep(StepNum+200);
        CloseButton.GetComponent<Button>().onClick.Invoke();
        done = true;
        NextStep.PrevStepTrigger = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
    #endregion

    #region Fields

    public InventoryPanel Inventory;
    public InventoryItemList ShieldList;
    bool done;
    public RectTransform CloseButton;
    private RectTransform UpgradeButton;
    public GameObject PrevTutorStep;
    [HideInInspector]
    public bool PrevStepTrigger;
    public TutorialStepShield3 NextStep;
    #endregion
}
