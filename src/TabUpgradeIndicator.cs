/*
 * Marks one inventory tab with a sprite for new items or an available upgrade. UpdateEx is called
 * from outside each frame; it checks undiscovered items first, then upgrades affordable with
 * current money, and hides the image otherwise. Tabs in the Inactive state are skipped and keep
 * their last look.
 */
using GameLogicEngine;
using UnityEngine;
using UnityEngine.UI;

public class TabUpgradeIndicator : MonoBehaviour
{
    public InventoryTabs WorkTab;
    public InventoryItem.ItemTypes WorkType;

    public Sprite UpgradeSprite;
    public Sprite NewItemSprite;

    public enum States { Upgrade, NewItem, None }

    public States WorkState = States.None;
    Image WorkImage;

    // Use this for initialization
    void Start ()
    {
        WorkImage = GetComponent<Image>();
    }
	
    // Set state and sprite
    void SetState( States new_state )
    {
        // optimizations
        if (WorkState == new_state)
            return;

        // Because of the early return above, the image is touched only on a change, so WorkState
        // must match what the image shows.
        WorkState = new_state;
        switch (new_state)
        {
            case States.NewItem:
                WorkImage.enabled = true;
                WorkImage.sprite = NewItemSprite;
                break;

            case States.Upgrade:
                WorkImage.enabled = true;
                WorkImage.sprite = UpgradeSprite;
                break;

            case States.None:
                WorkImage.enabled = false;
                break;
        }
    }

    public void UpdateEx()  // Update() methods conflicts with base MonoBehaviour
    {
        if (WorkTab.CurrentState == InventoryTabs.TabState.Inactive)
            return;

        // New items take priority over upgrades when both apply.
        if (Engine.Instance.Player.PlayerInventory.isHaveUndiscoveredItems(WorkType))
        {
            SetState(States.NewItem);
        }
        else if (Engine.Instance.Player.PlayerInventory.isCanUpgrade(Engine.Instance.Player.Money.Get(), WorkType))
        {
            SetState(States.Upgrade);
        }
        else
        {
            SetState(States.None);
        }
    }


}
