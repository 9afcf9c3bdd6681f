/*
 * Continues the inventory tutorial that TutorialStepInventoryItem1 arms through PrevStepTrigger.
 * It leads through the summary, the generator tab and an undiscovered item's detail button, then
 * the activation text, the activate button and the close button. DetailButton is found in Click2
 * and used again in Click4. If no undiscovered item exists, the chain stops early and re-enables
 * the close button. OnStepDone presses the generator tab on both finish and skip.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepInventoryItem2 : TutorialStepBase
{
    private bool done = false;
    public InventoryPanel Inventory;
    public Button GeneratorTabButton;
    public InventoryItemList GeneratorList;
    public RectTransform CloseButton;
    private Button DetailButton;
    public Button ActivateButton;
    public GameObject InventorySummary;
    public GameObject InventoryActivationDesc;
    public GameObject InventoryActivationSet;
    [HideInInspector]
    public bool PrevStepTrigger = false;

    protected override bool CheckTrigger()
    {
        // Without the previous step, reaching level 5 marks this step done: it still triggers
        // once the previous step comes, and then ends at once while its prompts lead on.
        if (!PrevStepTrigger && Engine.Instance.world.CurrentLevel >= 5)
        {
            done = true;
        }
        // Besides the flag, the step needs the inventory open, at least 2 ability items, level 2
        // or higher and the layer off.
        return PrevStepTrigger && Inventory.isOpen() && Engine.Instance.Player.PlayerInventory.GetItemsList(InventoryItem.ItemTypes.Ability).Count > 1 && Engine.Instance.world.CurrentLevel >= 2 && !TutorialUILayer.UILayerIsOn;
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
        GeneratorTabButton.onClick.Invoke();
    }

    protected override void OnStepTrigger()
    {
        InventorySummary.SetActive(true);
        UILayer.Init(() => Click1(), 0.5f, null);
    }

    private void Click1()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 100);
        InventorySummary.SetActive(false);

        UILayer.Init(() => Click2(), 0.5f, GeneratorTabButton.transform as RectTransform);
    }

    protected void Click2()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 200);
        GeneratorTabButton.onClick.Invoke();
        // Stored in a field because Click4 presses it later; Click4 is reached only when this was
        // not null.
        DetailButton = GeneratorList.GetDetailButtonOfUndiscoveredItem();
        if (DetailButton != null)
        {
            UILayer.Init(() => Click3(), 0.5f, DetailButton.transform as RectTransform);
        }
        else
        {
            // With no undiscovered item there is nothing to lead through: 242 is reported, the
            // close button comes back and the step ends.
            StatEngine.Instance.TutorialStep(this.StepNum + 242);
            CloseButton.GetComponent<Button>().interactable = true;
            done = true;
        }
    }

    private void Click3()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 300);
        InventoryActivationDesc.SetActive(true);

        UILayer.Init(() => Click4(), 0.5f, null);
    }

    private void Click4()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 400);
        CloseButton.GetComponent<Button>().interactable = true;
        InventoryActivationDesc.SetActive(false);
        InventoryActivationSet.SetActive(true);
        // The close button becomes usable again here, before the player is led through activation.
        DetailButton.onClick.Invoke();
        UILayer.Init(() => Click5(), 0.5f, null);
    }

    private void Click5()
    {
        // Click5 reports nothing, and Click6 and Click7 send +300 and +400 again, the same codes
        // as Click3 and Click4.
        InventoryActivationSet.SetActive(false);
        UILayer.Init(() => Click6(), 0.5f, ActivateButton.transform as RectTransform);
    }

    private void Click6()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 300);
        ActivateButton.onClick.Invoke();
        UILayer.Init(() => Click7(), 0.5f, CloseButton.transform as RectTransform);
    }

    private void Click7()
    {
        StatEngine.Instance.TutorialStep(this.StepNum + 400);
        CloseButton.GetComponent<Button>().onClick.Invoke();
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }
}
