/*
 * One pooled entry in an inventory list, showing an InventoryItem's icon, rarity stars, name,
 * strength and level, with upgrade, activate or open buttons chosen by the item's state. Init
 * subscribes to the item's dispatcher: an update event resyncs the view, while a sale or removal
 * makes the entry unbind itself and return to its pool or hide. Holding the upgrade button repeats
 * upgrades from Update, and undiscovered items emit a continuous particle effect. FastPool calls
 * OnFastInstantiate on spawn, which records the pool that Kill later returns the entry to.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameLogicEngine;
using I2.Loc;

public class InventoryItemController : MonoBehaviour, IFastPoolItem
{
    public InventoryItem WorkItem;

    [Header("Item back")]
    public Image ItemBackground;   
    public Color ActiveItemColor;
    public Color InactiveItemColor;

    [Header("Item icon")]
    public Image ItemIcon;
    public Image ItemIconBorder;
    public Image[] Stars;	
	
    [Header("Update button")]
    public Button UpdateButton;
    public TextMeshProUGUI UpdatePrice;

    [Header("Update button")]
    public Button ActivateButton;

    [Header("Open button")]
    public Button OpenButton;

    [Header("Item info")]
    public TextMeshProUGUI ItemName;
    public TextMeshProUGUI ItemStrenght;
    public Image           ItemStrenghtIcon;
    public TextMeshProUGUI ItemLevel;

    public LocalizedString UnknownItemTerm;
    public LocalizedString ItemLevelTerm;

    public Material DisableMaterial;

    public Color DiscoveredItemsColor;
    public Color UndiscoveredItemsColor;

    public UIParticleBoxFitter OnUpgradeEffect;
    public UIParticleBoxFitter OnUnknownEffect;
               
    FastPool itsPool;

    /// <summary>
    /// Countdown for repeated upgrades while the upgrade button is held. The huge idle value keeps
    /// it from reaching zero when the button is not pressed.
    /// </summary>
    float auto_update_delay = 10000000000f;
    float auto_update_delay_size = 0.1f;

    // Use this for initialization
    void Start () {
		
	}

    void Update()
    {
        if(WorkItem.State == InventoryItem.States.Active)
        {
            // Affordability is rechecked against current money every frame, not only when Sync
            // runs.
            UpdateButton.interactable = WorkItem.UpgradePrice <= Engine.Instance.Player.Money.Get();
            auto_update_delay -= Time.unscaledDeltaTime;
            // Pressing sets the countdown to 0.3 s, so the first repeat comes 0.3 s after the
            // press and then one follows every 0.1 s while money lasts. The countdown only runs
            // while the item is Active.
            if(UpdateButton.interactable && auto_update_delay <= 0)
            {
                OnUpgrade();
                auto_update_delay += auto_update_delay_size;
            }
        }

        if(WorkItem.State == InventoryItem.States.Undiscovered)
        {
            // The particle count scales with frame time to about 200 per second. The int cast
            // truncates, so a 0.004 s frame gives 0.8, which emits none.
            OnUnknownEffect.Play((int)(200 * Time.unscaledDeltaTime));
        }
    }

    void OnSpawned()
    {

    }


    void OnDespawned()
    {
        
    }


    public void Init(InventoryItem item, Sprite StrenghtIcon)
    {
        // A reused entry first unsubscribes from its previous item, so that item's events stop
        // resyncing or killing this entry.
        if(WorkItem != null)
        {                
            WorkItem.dispatcher.RemoveListener(InventoryItemListener);
        }
        WorkItem = item;
        WorkItem.dispatcher.AddListener(InventoryItemListener);      
        
        ItemStrenghtIcon.sprite = StrenghtIcon;
        Sync();
    }

    /// <summary>
    /// Rebuilds the whole view from the bound item's state and description, so it needs Init to
    /// have bound an item first.
    /// </summary>
    public void Sync()
    {        
        ItemBackground.color = WorkItem.State == InventoryItem.States.Active ? ActiveItemColor : InactiveItemColor;
        ItemIcon.sprite = WorkItem.Desc.value.ItemIcon;

        ItemIcon.material = (WorkItem.State == InventoryItem.States.Undiscovered) ? DisableMaterial : null;

        ItemIconBorder.enabled = WorkItem.State == InventoryItem.States.Active;

        // Stars must hold at least three images. RareLevel 2 shows the first two stars, and values
        // above 3 still show only three.
        for(int i = 0; i < 3; ++i)
        {
            Stars[i].gameObject.SetActive(WorkItem.Desc.value.RareLevel > i);
        }

        ItemName.text = (WorkItem.State == InventoryItem.States.Undiscovered) ? UnknownItemTerm : WorkItem.Desc.value.Name;
        ItemName.color = (WorkItem.State == InventoryItem.States.Undiscovered) ? UndiscoveredItemsColor : DiscoveredItemsColor;

        ItemStrenght.text = WorkItem.StrenghtStr;
        ItemStrenght.color = (WorkItem.State == InventoryItem.States.Undiscovered) ? UndiscoveredItemsColor : DiscoveredItemsColor;
        ItemStrenghtIcon.color = (WorkItem.State == InventoryItem.States.Undiscovered) ? UndiscoveredItemsColor : DiscoveredItemsColor;
        ItemLevel.text = WorkItem.Level.ToString() + " " + ItemLevelTerm;
        ItemLevel.enabled = (WorkItem.State != InventoryItem.States.Undiscovered);

        // Each of these three states shows one action button: upgrade when active, activate when
        // discovered, open when undiscovered.
        UpdateButton.gameObject.SetActive(WorkItem.State == InventoryItem.States.Active);
        ActivateButton.gameObject.SetActive(WorkItem.State == InventoryItem.States.Discovered);
        OpenButton.gameObject.SetActive(WorkItem.State == InventoryItem.States.Undiscovered);

        UpdatePrice.text = WorkItem.UpgradePriceStr;

        UpdateButton.interactable = WorkItem.UpgradePrice <= Engine.Instance.Player.Money.Get();
    }

    public void OnGetDetailInfo()
    {        
        // Opening an undiscovered item first marks it discovered, adds it to the player's stats
        // and plays a sound. The detail panel opens whatever the state.
        if(WorkItem.State == InventoryItem.States.Undiscovered)
        {
            WorkItem.SetState(InventoryItem.States.Discovered);
            Engine.Instance.Player.AddStats(ActorStatistics.Items.InventoryItemsOpend, 1);
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.ItemDiscovered, GUIAudioManager.Chanel.Common);
        }

        InventoryItemDetailPanel.Instance.Init(WorkItem);
    }

    public void OnSetActive()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.ItemActivation, GUIAudioManager.Chanel.Common);
        Engine.Instance.Player.SetActiveItem(WorkItem);
    }

    public void OnSell()
    {
        double sell_sum = Engine.Instance.Player.SellItem(WorkItem);
        // Money is credited here only when the sale returns a positive amount.
        if(sell_sum > 0)
        {
            Engine.Instance.Player.Money.Add(sell_sum);
        }
    }

    public void OnUpgrade()
    {        
        // Success plays the upgrade effect and the spend sound, while failure plays the no-money
        // sound.
        if(Engine.Instance.Player.UpgradeItem(WorkItem))
        {
            OnUpgradeEffect.Play(200);
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MoneySpend, GUIAudioManager.Chanel.Common);
        }
        else
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.NoMoney, GUIAudioManager.Chanel.Common);
        }
    }

    public void OnUpgradePointDown()
    {
        // Called on press of the upgrade button to arm the repeat in Update; OnUpgradePointUp
        // disarms it again on release.
        auto_update_delay = auto_update_delay_size * 3;
    }

    public void OnUpgradePointUp()
    {
        auto_update_delay = 10000000000f;
    }

    void InventoryItemListener(int type)
    {
        // Sold and Removed both tear down the entry, and any other event type is ignored.
        switch((InventoryItem.EventTypes)type)
        {
            case InventoryItem.EventTypes.Updated:
                Sync();
                break;

            case InventoryItem.EventTypes.Sold:
            case InventoryItem.EventTypes.Removed:
                Kill();
                break;
        }
    }

    public void Kill()
    {
        // The listener is removed before WorkItem is cleared, so OnDestroy skips a second removal.
        // Sync then needs a new Init before it can run again.
        WorkItem.dispatcher.RemoveListener(InventoryItemListener);
        WorkItem = null;

        // Entries not created through the pool are unbound and hidden, never destroyed here.
        if(itsPool != null)
        {
            itsPool.FastDestroy(gameObject);
            // Cleared so the entry no longer points at a pool it has already been returned to.
            itsPool = null;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The item outlives an entry destroyed with its list, so the entry stops listening to it.
    /// </summary>
    void OnDestroy()
    {
        if(WorkItem != null)
        {
            WorkItem.dispatcher.RemoveListener(InventoryItemListener);
        }
    }

    public void OnFastInstantiate(FastPool pool)
    {
        // Remembering the pool is what lets Kill return this entry instead of only hiding it.
        itsPool = pool;
        OnSpawned();
    }

    public void OnFastDestroy()
    {
        OnDespawned();
    }
}
