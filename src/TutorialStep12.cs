/*
 * A tutorial step that walks through the first weapon upgrade once TutorialStep11's object is
 * inactive. If the upgrade is affordable, it opens the inventory itself. It triggers when the
 * inventory is open or the upgrade is affordable, with no tutorial layer up. Three taps follow:
 * the info panel, the active weapon's upgrade button (pressed for the player) and the close
 * button. On done it selects the weapon tab and arms TutorialStep13.
 */
using GameLogicEngine;
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep12 : TutorialStepBase
{
    bool done;
    public InventoryPanel Inventory;
    public InventoryItemList WeaponList;
    public RectTransform CloseButton;
    public InventoryTabs WeaponTabButton;
    RectTransform UpgradeButton;
    public GameObject WeaponUpgradeInfo;
    public TutorialStep11 PrevStep;
    public TutorialStep13 NextStep;

    protected override bool CheckTrigger()
    {
        bool start_trigger = (PrevStep.gameObject.activeSelf == false);
        bool can_upgrade = Engine.Instance.Player.PlayerInventory.Weapon.UpgradePrice <= Engine.Instance.Player.Money.Get();

        if (start_trigger && can_upgrade && !Inventory.isOpen())
        {
            Inventory.Open();
        }

        if (start_trigger 
            && (Inventory.isOpen() || can_upgrade) 
            && !TutorialUILayer.UILayerIsOn)
        {
            return true;
        }

        return false;
    }

    protected override void OnInit()
    {
    }

    protected override void OnStepDone(bool skip)
    {
        WeaponTabButton.SetActive();
        NextStep.PrevStepTrigger = true;
    }

    protected override void OnStepTrigger()
    {
        StatEngine.Instance.TutorialStep(StepNum + 100);
        WeaponUpgradeInfo.SetActive(true);
        UILayer.Init(() => { Click1(); }, 0.5f, null);
    }

    void Click1()
    {
        WeaponUpgradeInfo.SetActive(false);
        WeaponTabButton.SetActive();
        // Fetched after the weapon tab is activated, so the button belongs to the list on show.
        UpgradeButton = WeaponList.GetUpgradeButtonOfActiveItem();

        UILayer.Init(() => { Click2(); }, 0.5f, UpgradeButton);
    }

    void Click2()
    {
        StatEngine.Instance.TutorialStep(StepNum + 200);
        UpgradeButton.GetComponent<Button>().onClick.Invoke();
        // done is set at the upgrade tap, before the close tap has happened.
        done = true;

        UILayer.Init(() => { Click3(); }, 0.5f, CloseButton);
    }

    void Click3()
    {
        StatEngine.Instance.TutorialStep(StepNum + 300);
        Inventory.Close();
    }

    protected override bool ProcessStep()
    {
        return done;
    }
}
