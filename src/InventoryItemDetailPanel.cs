/*
 * Fills and shows a detail panel for one inventory item and carries out the Sell, Change bonuses
 * and Activate actions wired to its buttons. Init stores the item, redraws every widget through
 * Refresh and then shows the panel. Each action reads that stored item. Sell and Activate close
 * the panel afterwards, and a successful bonus change redraws it in place. The panel reaches the
 * engine's player for the sale, the hard-currency payment and item activation.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GameLogicEngine;

public class InventoryItemDetailPanel : MonoBehaviour {

    private static InventoryItemDetailPanel _instance;
    public static InventoryItemDetailPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (InventoryItemDetailPanel)FindObjectOfType(typeof(InventoryItemDetailPanel));
            }
            return _instance;
        }
    }


    [Header("Panel common")]
    public TextMeshProUGUI PanelHeader;
    public PanelBase Panel;

    [Header("Item naming area")]
    public TextMeshProUGUI ItemName;
    public GameObject[] RarityStars;
    public GameObject LegendaryText;


    [Header("Item summary")]
    public Image ItemIcon;
    public Image BorderNormal;
    public Image BorderActive;
    public TextMeshProUGUI Level;
    public Image StrenghtTypeIcon;
    public TextMeshProUGUI StrengthValue;
    public TextMeshProUGUI StrenghtTypeText;

    [Header("Bonuses information")]
    public BonusInfoRow[] Bonus;
    public GameObject NoBonusMessage;
    public Color CommonBonusTextColor;
    public Color UniqueBonusTextColor;

    [Header("Buttons")]
    public Button SellButton;
    public TextMeshProUGUI SellPrice;
    public Button ChangeButton;
    public TextMeshProUGUI ChangePrice;
    public Button ActivateButton;
    public TextMeshProUGUI ActiveButtonTextActivate;
    public TextMeshProUGUI ActiveButtonTextAllreadyActivated;

    public int[] ChangePrices;
    private InventoryItem WorkItem;

    
	// Use this for initialization
	void Start()
    {
        // The panel caches itself and then deactivates, because FindObjectOfType finds only active
        // objects and the lazy getter would miss it once hidden.
        if (_instance == null)
            _instance = this;

        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
    {
		
	}

    public void Init(InventoryItem item)
    {
        WorkItem = item;
        Refresh();
        gameObject.SetActive(true);
    }

    int GetChangePrice()
    {
        // RareLevel is used directly as an index, so ChangePrices needs an entry for every rarity
        // an item can have.
        return ChangePrices[WorkItem.Desc.value.RareLevel];
    }

    void Refresh()
    {
        var type_desc = GameConfig.Instance.InventoryItemTypes[(int)WorkItem.Type];

        PanelHeader.text = type_desc.LongDesc;
        ItemName.text = WorkItem.Desc.value.Name;
        var rare_level = WorkItem.Desc.value.RareLevel;

        // The first rare_level stars are lit. For rare_level 2, stars 0 and 1 show and star 2 is
        // hidden. RarityStars needs at least three entries.
        for (int i = 0; i < 3; i++)
            RarityStars[i].SetActive(i < rare_level);

        LegendaryText.SetActive(rare_level == 3);
        ItemIcon.sprite = WorkItem.Desc.value.ItemIcon;
        BorderNormal.enabled = WorkItem.State != InventoryItem.States.Active;
        BorderActive.enabled = WorkItem.State == InventoryItem.States.Active;
        Level.text = WorkItem.Level.ToString();
        StrenghtTypeIcon.sprite = type_desc.StrenghtIcon;
        StrengthValue.text = WorkItem.StrenghtStr;
        StrenghtTypeText.text = type_desc.ShortDesc;

        // Row i is shown only when the item has more than i bonuses. With 2 bonuses and 4 rows,
        // rows 0 and 1 are filled and rows 2 and 3 are hidden.
        for (int i = 0; i < Bonus.Length; i++)
        {
            var row_desc = Bonus[i];
            var has_bonus = WorkItem.Bonuses.Count > i;

            row_desc.gameObject.SetActive(has_bonus);

            if (!has_bonus)
                continue;

            var bonus_data = WorkItem.Bonuses[i];

            row_desc.BonusInfoText.text = bonus_data.desc.value.BonusDescription;
            row_desc.BonusInfoText.color = bonus_data.desc.value.UniqueBonus ? UniqueBonusTextColor : CommonBonusTextColor;
            // Unique bonuses get their own text color and show no percentage size.
            row_desc.BonusSizeText.enabled = !bonus_data.desc.value.UniqueBonus;
            row_desc.BonusSizeText.text =  "+" + bonus_data.BonusSize.ToString() + "%";
            row_desc.BonusTypeIcon.sprite = bonus_data.desc.value.BonusIcon;
        }

        NoBonusMessage.SetActive(WorkItem.Bonuses.Count == 0);
        SellPrice.text = WorkItem.UpgradePriceStr;

        // An active item can be neither activated again nor sold, and Sell repeats this check
        // itself.
        ActivateButton.interactable = WorkItem.State != InventoryItem.States.Active;
        SellButton.interactable = WorkItem.State != InventoryItem.States.Active;
        ChangeButton.interactable = WorkItem.Desc.value.RareLevel > 0;

        var price = GetChangePrice();

        // A price of zero or less is shown as a dash.
        ChangePrice.text = price > 0 ? price.ToString() : "-";

        ActiveButtonTextActivate.enabled = WorkItem.State != InventoryItem.States.Active;
        ActiveButtonTextAllreadyActivated.enabled = WorkItem.State == InventoryItem.States.Active;
     }

    public void Sell()
    {
        if (WorkItem.State == InventoryItem.States.Active)
            return;

        double money_bonus = Engine.Instance.Player.SellItem(WorkItem);

        // Particles and the sold sound play only when the sale returned a positive amount. The
        // panel is cleared and closed in every case.
        if (money_bonus > 0)
        {
            UIParticleManager.Instance.CreateCurrencyUIparticles(money_bonus, 10f, 1, 0f, SellButton.transform, UIParticleManager.CurrencyType.Money);
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.ItemSold, GUIAudioManager.Chanel.Common);
        }
        
        WorkItem = null;
        Panel.Close();
    }

    public void ChangeBonuses()
    {
        // The && means spending is attempted only when the balance already covers the price. The
        // bonuses are re-rolled only if the spend also reports success.
        if (Engine.Instance.Player.GetHardCurrency() >= GetChangePrice() && Engine.Instance.Player.SpendHardCurrency(GetChangePrice(), "ItemInfoPanel", "Change bonus", 1))
        {
            GUIAudioManager.Instance.Play(GUIAudioManager.Instance.ChangeItemBonus, GUIAudioManager.Chanel.Common);
            // The second argument grows with rarity. For RareLevel 2 it is 10 * 2 = 20.
            Engine.Instance.SetupItemBonuses(ref WorkItem, 10 * WorkItem.Desc.value.RareLevel);
            Refresh();
        }
    }

    public void Activate()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.ItemActivation, GUIAudioManager.Chanel.Common);
        Engine.Instance.Player.SetActiveItem(WorkItem);
        Panel.Close();
    }
}
