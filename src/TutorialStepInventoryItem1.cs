/*
 * Opens the inventory tutorial once the player holds more than one ability item and hands control
 * to TutorialStepInventoryItem2. After one info tap, it either highlights the inventory item
 * button or, if the inventory is already open, presses that button at once. In both branches the
 * close button is disabled and NextStep.PrevStepTrigger is set, which arms the next step.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepInventoryItem1 : TutorialStepBase
{
    private bool done = false;
    public Button InventoryItemButton;
    public InventoryPanel Inventory;
    public InventoryTabs GeneratorTabButton;
    public Button CloseButton;
    public GameObject InfoPanel;
    bool trigger = false;
    public TutorialStepInventoryItem2 NextStep;

    protected override bool CheckTrigger()
    {
        // Needs at least 2 ability items and the layer off, and it does not check for pause.
        return Engine.Instance.Player.PlayerInventory.GetItemsList(InventoryItem.ItemTypes.Ability).Count > 1 && !TutorialUILayer.UILayerIsOn;
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
        GeneratorTabButton.SetState(InventoryTabs.TabState.Unselected);
    }

    protected override void OnStepTrigger()
    {
        InfoPanel.SetActive(true);
        UILayer.Init(() => Click2(), 0.5f, null);
    }

    protected void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        InfoPanel.SetActive(false);
        GeneratorTabButton.SetState(InventoryTabs.TabState.Unselected);
        // The two branches differ only in whether the player is led to the item button first, and
        // they are reported as +101 and +102.
        if (!Inventory.isOpend)
        {
            StatEngine.Instance.TutorialStep(this.StepNum + 101);
            UILayer.Init(() => Click3(), 0.5f, InventoryItemButton.transform as RectTransform);
        }
        else
        {
            StatEngine.Instance.TutorialStep(this.StepNum + 102);
            // The close button stays disabled after this step ends; the next step enables it again
            // in Click2's empty-list branch or in Click4.
            CloseButton.GetComponent<Button>().interactable = false;
            InventoryItemButton.onClick.Invoke();
            NextStep.PrevStepTrigger = true;
            done = true;
        }

    }

    private void Click3()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 200);
        CloseButton.GetComponent<Button>().interactable = false;
        InventoryItemButton.onClick.Invoke();
        done = true;
        NextStep.PrevStepTrigger = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }

}
