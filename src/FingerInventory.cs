/*
 * Shows or hides a pointer object on each money change, depending on whether an upgrade cost
 * picked by the current level is affordable. It starts hidden. Level 0 changes nothing, and levels
 * 1 to 5 each use their own check. From level 6 on, both the pointer and this component's own
 * GameObject are deactivated. The money listener is added in Start and removed on destroy.
 */
using UnityEngine;
using GameLogicEngine;

public class FingerInventory : MonoBehaviour
{
    public GameObject finger;

	// Use this for initialization
	void Start ()
    {
        finger.SetActive(false);
        Engine.Instance.Player.Money.dispatcher.AddListener(OnMoneyUpate);
	}

    void OnDestroy()
    {
        Engine.Instance.Player.Money.dispatcher.RemoveListener(OnMoneyUpate);
    }

    void Update()
    {
    }

    void ChangeState(bool enable)
    {
        // Calls SetActive only when the state actually differs, so repeated money updates don't
        // toggle it needlessly.
        if(finger.activeSelf != enable)
        {
            finger.SetActive(enable);
        }
    }

    void OnMoneyUpate(int msg)
    {
        double money = Engine.Instance.Player.Money.Get();
        switch (Engine.Instance.world.CurrentLevel)
        {
            case 0:
            {
            }
            break;

            case 1:
            {
                // On level 1 the pointer is left as it is until at least one inventory item has
                // been upgraded.
                if (Engine.Instance.Player.TotalStats.Get(ActorStatistics.Items.InventoryItemsUpgraded) > 0)
                {
                    ChangeState(Engine.Instance.Player.PlayerInventory.isCanUpgrade(money, InventoryItem.ItemTypes.Weapon));
                }
            }
            break;

            case 2:
            {
                // The cost argument rises with the level: 1 on level 2, 2 on levels 3 and 4, and 3
                // on level 5. The comparison is strict, so money exactly equal to the cost keeps
                // the pointer hidden.
                ChangeState(Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(1) < money);
            }
            break;

            case 3:
            {   
                ChangeState(Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(2) < money);
            }
            break;

            case 4:
            {
                ChangeState(Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(2) < money);
            }
            break;

            case 5:
            {   
                ChangeState(Engine.Instance.Player.PlayerInventory.CalcUpgradeCost(3) < money);
            }
            break;

            default: 
            {
                ChangeState(false);
                // Deactivates this component's own GameObject as well as the pointer.
                this.gameObject.SetActive(false);
            }
            break; 
        }
    }
}
