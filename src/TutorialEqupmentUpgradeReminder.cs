/*
 * Reminds the player to upgrade equipment when money passes a threshold tied to the current level.
 * After each money change, it stops for good once the levels-run total exceeds MaxLevel. Otherwise
 * it compares money with a level-chosen upgrade cost and calls Teach on a match. Teach shows an
 * info panel at most once per level, only with no pause, tutorial layer, boss fight or warp, and
 * over a second after the last tutorial step. Two taps then point at and open the inventory, and
 * each is reported to the stat engine.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TutorialEqupmentUpgradeReminder : MonoBehaviour
{
    public int MaxLevel;
    public Button InventoryOpenButton;
    public TutorialUILayer UILayer;
    public GameObject InfoPanel;

    /// <summary>
    /// Highest level already suggested. Teach only fires above it, so the reminder does not repeat
    /// on the same or a lower level.
    /// </summary>
    int LastSuggestLevel = 0;

    // Use this for initialization
    void Start()
    {
        Engine.Instance.Player.Money.dispatcher.AddListener(OnMoneyUpate);
    }

    void OnDestroy()
    {
        Engine.Instance.Player.Money.dispatcher.RemoveListener(OnMoneyUpate);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Teach()
    {
        // Seconds of scaled time since any tutorial step last marked itself done.
        float time_last = Time.time - TutorialStepBase.GetLastStepDone();

        if (time_last > 1f && !TimeTool.isPauseOn() && !TutorialUILayer.UILayerIsOn && LastSuggestLevel < Engine.Instance.world.CurrentLevel && Engine.Instance.CurrentState != Engine.JourneyStates.BossFight && Engine.Instance.Player.GetShipRoot().CurrentState != ShipRoot.ShipStates.InWarp )
        {
            StatEngine.Instance.TutorialStep(200000);
            // Stamping the shared last-step time also delays other checks based on
            // GetLastStepDone.
            TutorialStepBase.UpdateLastStepDone();
            UILayer.Init(() => { Click(); }, 0.5f, null);
            InfoPanel.SetActive(true);
            LastSuggestLevel = Engine.Instance.world.CurrentLevel;
        }
    }

    void Click()
    {
        StatEngine.Instance.TutorialStep(200100);
        // The first tap hides the panel and aims the layer at the inventory button; the second tap
        // invokes that button's onClick.
        UILayer.Init(() => { Click2(); }, 0.5f, InventoryOpenButton.transform as RectTransform);
        InfoPanel.SetActive(false);
    }

    void Click2()
    {
        StatEngine.Instance.TutorialStep(200200);
        InventoryOpenButton.onClick.Invoke();
    }

    void OnMoneyUpate(int msg)
    {
        if(!EngineSupportClass.Instance.GameInited)
        {
            return;
        }

        double levels_allout = Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.LevelsRun);
        // Disabling alone would not stop dispatcher callbacks, so the listener is removed as well.
        if (levels_allout > MaxLevel)
        {
            this.enabled = false;
            Engine.Instance.Player.Money.dispatcher.RemoveListener(OnMoneyUpate);
            return;
        }

        double money = Engine.Instance.Player.Money.Get();
        switch (Engine.Instance.world.CurrentLevel)
        {
            case 0:
            {
            }
            break;

            case 1:
            {
                // Levels 1 and 2 need 1.5 times the cost, and level 1 looks only at the weapon
                // cost. Example: a cost of 100 needs more than 150 money.
                if (Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(1, InventoryItem.ItemTypes.Weapon) * 1.5 < money)
                {
                    Teach();
                }
            }
            break;

            case 2:
            {
                if (Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(1) * 1.5 < money)
                {
                    Teach();
                }
            }
            break;

            case 3:
            {
                if (Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(2) < money)
                {
                    Teach();
                }
            }
            break;

            case 4:
            {
                if (Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(3) < money)
                {
                    Teach();
                }
            }
            break;


            case 5:
            {
                if (Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(3) < money) // same price as previous so user can see
                {
                    Teach();
                }
            }
            break;

            default:
            {
                // Every level from 6 upward uses the same argument, 5.
                if (Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(5) < money )
                {
                    Teach();
                }
            }
            break;
        }
    }
}
