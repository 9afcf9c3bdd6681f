/*
 * Renders one store offer from PreInitDesc (icon, name, value, price and currency icon), or a "no
 * goods" text when no desc is set. Every frame it sets whether the buy button is interactable
 * according to the price type. SetItemDesc swaps the desc and redraws; UpdateButton also runs in
 * Start and OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItemController : MonoBehaviour {

    public TMPro.TextMeshProUGUI NoGoodsText;
    public Button BuyButton;
    public Image Icon;
    public TMPro.TextMeshProUGUI GoodsName;
    public TMPro.TextMeshProUGUI GoodsValue;
    public Image CurrencyIcon;
    public TMPro.TextMeshProUGUI Price;
    public ModelShark.TooltipTrigger Tooltip;

    /// <summary>
    /// Applied last in Update, so it overrides every price-type check.
    /// </summary>
    public bool AlwaysOff;

    public StoreItemDesc PreInitDesc;   

	// Use this for initialization
	void Start ()
    {
        UpdateButton();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PreInitDesc == null) return;
        switch (PreInitDesc.PriceType)
        {
            case CurrencyDesc.PriceType.ADS:
                BuyButton.interactable = ads_manager.Instance.isReady;
                break;
            case CurrencyDesc.PriceType.HardCurrency:
                // The hard-currency button also stays enabled when the purchase manager can try to
                // buy, even without enough currency.
                bool hardCanBuy = GameLogicEngine.Engine.Instance.Player.GetHardCurrency() >= PreInitDesc.Price;
                bool canTryToBuy = IAP_Manager.Instance.CanTryToBuy();

                BuyButton.interactable = hardCanBuy || canTryToBuy;
                break;
            case CurrencyDesc.PriceType.Purchase:
                BuyButton.interactable = IAP_Manager.Instance.CanTryToBuy();
                // The price, the currency icon and the tooltip change only when availability
                // changes, as detected through the price's activeSelf.
                if (BuyButton.interactable && !Price.gameObject.activeSelf)
                {
                    Price.gameObject.SetActive(true);
                    CurrencyIcon.gameObject.SetActive(true);
                    Tooltip.enabled = false;
                }

                if (!BuyButton.interactable && Price.gameObject.activeSelf)
                {
                    Price.gameObject.SetActive(false);
                    CurrencyIcon.gameObject.SetActive(false);
                    Tooltip.enabled = true;
                }

                break;
            case CurrencyDesc.PriceType.ResearchPoints:
                BuyButton.interactable = GameLogicEngine.Engine.Instance.Player.Tokens.Get() >= PreInitDesc.Price;
                break;
            default:
                break;
        }
        if (AlwaysOff)
        {
            BuyButton.interactable = false;
        }
    }

    void OnEnable()
    {
        UpdateButton();
    }

    public void UpdateButton()
    {
        BuyButton.gameObject.SetActive(PreInitDesc != null);
        NoGoodsText.gameObject.SetActive(PreInitDesc == null);
        // Without the purchase manager or GameConfig instances, only the button and no-goods
        // visibility are updated.
        if (PreInitDesc != null && IAP_Manager.Instance != null && GameConfig.Instance != null)
        {
            Icon.sprite = PreInitDesc.ItemIconToSell;
            Icon.color = PreInitDesc.ItemIconColor;
            GoodsName.text = PreInitDesc.ItemDesc;

            string value_text = GameLogicEngine.EngineUtilities.ConvertToString(PreInitDesc.ItemValue);
            if (PreInitDesc.ItemTypeToSell == StoreItemDesc.ItemTypes.ActorBonus)
            {
                // ActorBonus values show as a percentage, e.g. 15 becomes "+15%".
                value_text = "+" + value_text + "%";
            }
            GoodsValue.text = value_text;
            // Real purchases show the localized store price with no currency icon. Other offers
            // show the ads label or the price number, with the icon from GameConfig's currency
            // desc, hidden if that desc or its icon is missing.
            CurrencyIcon.gameObject.SetActive(!PreInitDesc.isRealPurchaseble);
            if (PreInitDesc.isRealPurchaseble)
            {                
                Price.text = IAP_Manager.Instance.GetLocalizedPrice(PreInitDesc.PurchaseID);
            }
            else
            {
                Price.text = PreInitDesc.PriceType == CurrencyDesc.PriceType.ADS ?
                    I2.Loc.ScriptLocalization.STORE.WATCH_ADS_LABEL : 
                    GameLogicEngine.EngineUtilities.ConvertToString(PreInitDesc.Price);
                var currencyDesc = GameConfig.Instance.GetCurrencyDesc(PreInitDesc.PriceType);
                CurrencyIcon.gameObject.SetActive(currencyDesc != null && currencyDesc.CurrencyIcon != null);
                if (currencyDesc != null) CurrencyIcon.sprite = currencyDesc.CurrencyIcon;
            }
        }
    }

    public void SetItemDesc(StoreItemDesc desc)
    {
        PreInitDesc = desc;
        UpdateButton();
    }
}
