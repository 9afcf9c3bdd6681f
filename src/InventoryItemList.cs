/*
 * Tab content that lists inventory items of one ListType as pooled InventoryItemController
 * entries. Open activates the tab and adds entries for items not yet shown, and the inventory's
 * AddItem event repeats that while the tab is active. Close kills every remaining entry and
 * deactivates the tab, so the next Open rebuilds the list. Entries hide themselves when their item
 * is sold or removed, but they stay in itsItems until Close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameLogicEngine;

public class InventoryItemList : MonoBehaviour , ITabContent {
    public InventoryItem.ItemTypes ListType;
    public RectTransform      ContentRoot;
    public Transform InventoryItemPrefab;

    List<InventoryItemController> itsItems = new List<InventoryItemController>();
    

    // Use this for initialization
    void Start ()
    {
        Engine.Instance.Player.PlayerInventory.dispatcher.AddListener(InventoryEventHandler);
    }

    void OnDestroy()
    {
        Engine.Instance.Player.PlayerInventory.dispatcher.RemoveListener(InventoryEventHandler);
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void Open()
    {        
        gameObject.SetActive(true);
        UpdateList();
    }

    public void Close()
    {
        while(itsItems.Count > 0)
        {
            InventoryItemController it = itsItems[0];
            // Only active entries are killed, so an entry that Kill already hid after a sale or
            // removal is not killed twice. Every entry is dropped from the list either way.
            if(it.gameObject.activeSelf)
            {
                it.Kill();
            }
            itsItems.RemoveAt(0);
        }
        gameObject.SetActive(false);
    }

    void AddItem(InventoryItem item)
    {
        InventoryItemController it = FastPoolManager.GetPool(InventoryItemPrefab).FastInstantiate<InventoryItemController>(Vector3.zero, Quaternion.identity, ContentRoot);
        // A null result from the pool adds nothing, and the item stays unlisted until the next
        // UpdateList.
        if(it)
        {
            it.transform.localScale = Vector3.one;
            // The strength icon is looked up in the config's type table by the item type's integer
            // value.
            it.Init(item, GameConfig.Instance.InventoryItemTypes[(int)item.Type].StrenghtIcon);
            itsItems.Add(it);
        }
    }

    bool Exist(InventoryItem item)
    {
        foreach(InventoryItemController it in itsItems)
        {
            if(it.WorkItem == item)
                return true;
        }

        return false;
    }

    public void UpdateList()
    {
        // Does nothing while the tab is hidden, so inventory events that arrive while it is closed
        // build no entries; Open calls this again.
        if(gameObject.activeSelf)
        {
            List<InventoryItem> list = GameLogicEngine.Engine.Instance.Player.PlayerInventory.GetItemsList(ListType);
            foreach(var it in list)
            {            
                // Exist scans the entries by reference, so each pass costs items times entries.
                // The pass only adds missing entries and never removes stale ones.
                if(!Exist(it))
                {
                    AddItem(it);
                }
            }
        }
    }

    void InventoryEventHandler(int type)
    {
        switch((Inventory.EventTypes)type)
        {
            case Inventory.EventTypes.AddItem:
                UpdateList();
                break;
        }
    }

    public RectTransform GetUpgradeButtonOfActiveItem()
    {
        // Refreshes first so the active item has an entry, then returns the first active item's
        // upgrade button, or null if there is none. The refresh does nothing while the tab is
        // hidden.
        UpdateList();

        foreach(InventoryItemController it in itsItems)
        {
            if(it.WorkItem.State == InventoryItem.States.Active)
                return it.UpdateButton.transform as RectTransform;
        }

        return null;
    }

    public Button GetDetailButtonOfUndiscoveredItem()
    {
        UpdateList();
        
        foreach(InventoryItemController it in itsItems)
        {
            if(it.WorkItem.State == InventoryItem.States.Undiscovered)
                return it.OpenButton;
        }

        return null;
    }
}
