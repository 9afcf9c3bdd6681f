/*
 * A tutorial step that introduces the inventory button, which starts hidden. A battle state
 * entered on level 1 with some progress arms the trigger. The panel then appears once money covers
 * the weapon upgrade price, no tutorial layer is up and over two seconds have passed since the
 * last step. Its tap reveals the button and aims the layer at it; the second tap opens the
 * inventory and completes the step.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep11 : TutorialStepBase
{
    bool done;
    public GameObject TutorialPanel;
    public RectTransform InventoryButton;
    public InventoryPanel Inventory;
    public GameObject ButtonPlaceholder;
    bool trigger1;

    protected override bool CheckTrigger()
    {
        float time_last = Time.time - TutorialStepBase.GetLastStepDone();
        return trigger1 && Engine.Instance.Player.PlayerInventory.Weapon.UpgradePrice <= Engine.Instance.Player.Money.Get() && !TutorialUILayer.UILayerIsOn && time_last > 2;
    }

    protected override void OnInit()
    {
        Engine.Instance.dispatcher.AddListener(EngineEventHandler);
        InventoryButton.gameObject.SetActive(false);
    }

    protected override void OnStepDone(bool skip)
    {
        Engine.Instance.dispatcher.RemoveListener(EngineEventHandler);
        // The button and placeholder are set here as well as in Click, so they end up the same
        // however the step finishes.
        InventoryButton.gameObject.SetActive(true);
        ButtonPlaceholder.SetActive(false);
    }

    protected override void OnStepTrigger()
    {
        TutorialPanel.SetActive(true);
        UILayer.Init(() => { Click(); }, 0.5f, null);
    }

    void Click()
    {
        StatEngine.Instance.TutorialStep(StepNum + 100);
        TutorialPanel.SetActive(false);
        InventoryButton.gameObject.SetActive(true);
        ButtonPlaceholder.SetActive(false);

        UILayer.Init(() => { Click2(); }, 0.5f, InventoryButton );
    }

    void Click2()
    {
        StatEngine.Instance.TutorialStep(StepNum + 200);
        Inventory.Open();
        done = true;
    }

    protected override bool ProcessStep()
    {
        return done;
    }

    void EngineEventHandler(int type)
    {
        Engine.EventTypes t = (Engine.EventTypes)type;

        if (t == Engine.EventTypes.Battle_EnterState)
        {
            if (!trigger1)
            {
                // Latched: once true, later battle events leave it unchanged.
                trigger1 = Engine.Instance.world.CurrentLevel == 1 && Engine.Instance.world.GetCurrentLevel().Progress > 0;
            }
        }
    }
}
