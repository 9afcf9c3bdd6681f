/*
 * Introduces the shield upgrade once the player can pay for it on level 2 or later during battle.
 * When delay runs out a panel is shown; the next tap selects the shield tab and either highlights
 * the inventory item button or, if the inventory is already open, presses it at once. Both paths
 * lock the close button and set PrevStepTrigger on TutorialStepShield2, which is what lets that
 * step fire.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;
using GameLogicEngine;

public class TutorialStepShield1 : TutorialStepBase
{

	#region Methods
	protected override bool CheckTrigger()
	{
        bool level = GameLogicEngine.Engine.Instance.world.CurrentLevel >= 2 && (GameLogicEngine.Engine.Instance.Player.GetShipRoot().CurrentState == ShipRoot.ShipStates.Battle);
        bool can_upgrade = GameLogicEngine.Engine.Instance.Player.PlayerInventory.Armor.UpgradePrice <= GameLogicEngine.Engine.Instance.Player.Money.Get();

        if (level && can_upgrade)
        {
            // delay only falls while both conditions hold, so time spent unable to afford the
            // upgrade does not count.
            delay -= Time.deltaTime;
        }

        return level && can_upgrade && (delay <= 0) && !(TutorialUILayer.UILayerIsOn) && !(TimeTool.isPauseOn());
	}

	protected override void OnInit()
	{
        Engine.Instance.dispatcher.AddListener(EngineEventHandler);
	}

	protected override void OnStepDone(bool skip)
	{
		ShieldTabButton.SetActive();
	}

	protected override void OnStepTrigger()
	{
        ShieldUpgrade.SetActive(true);
        UILayer.Init(() => Click1(), 0.5f, null);
	}

	private void Click1()
	{
        ShieldUpgrade.SetActive(false);
		ShieldTabButton.SetActive();
		StatEngine.Instance.TutorialStep(StepNum+100);
		if(!Inventory.isOpend)
		{
			StatEngine.Instance.TutorialStep(StepNum+101);
			UILayer.Init(() => Click2(), 0.5f, InventoryItemButton.transform as RectTransform);
		}
		else
		{
			StatEngine.Instance.TutorialStep(StepNum+102);
			// The close button stays non-interactable until TutorialStepShield2 turns it back on
			// in its own first click.
			CloseButton.GetComponent<Button>().interactable = false;
			InventoryItemButton.onClick.Invoke();
			NextStep.PrevStepTrigger = true;
			done = true;
		}
	}

    private void Click2()
    {
		StatEngine.Instance.TutorialStep(StepNum+200);
        CloseButton.GetComponent<Button>().interactable = false;
        InventoryItemButton.onClick.Invoke();
        done = true;
        NextStep.PrevStepTrigger = true;
    }

	protected override bool ProcessStep()
	{
		return done;
	}
	#endregion

    void EngineEventHandler(int event_type)
    {
    }

	#region Fields
    public InventoryTabs ShieldTabButton;
    public InventoryPanel Inventory;
	bool done;
    public Button InventoryItemButton;
    public RectTransform CloseButton;
    public TutorialStepShield2 NextStep;
    public float delay = 0;
    public GameObject ShieldUpgrade;
	#endregion
}
