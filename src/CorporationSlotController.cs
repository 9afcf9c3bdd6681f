/*
 * Runs one store slot. It clones a template StoreItemDesc, recalculates the clone's value for
 * upgrade and research items, and hands the copy to a StoreItemController for display. OnBuy
 * charges through ads, hard currency, an in-app purchase or research points. ApplyPurchase then
 * grants money, hard currency or research points and shows the congratulation panel. The clone is
 * what is shown and granted, while TestItem keeps the unscaled value that is passed along as the
 * reported value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorporationSlotController : MonoBehaviour {

    /// <summary>
    /// Template asset. It is only read; SetItem works on an instantiated copy of it.
    /// </summary>
    public StoreItemDesc TestItem;

    StoreItemController controller;

    StoreItemDesc WorkItemDesc;

    public bool DropItemOnBuy;
    
	// Use this for initialization
	void Start ()
    {
        controller = GetComponent<StoreItemController>();
        SetItem(TestItem);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void SetItem(StoreItemDesc item)
    {
        // Destroys the previous clone so repeated SetItem calls do not pile up copies.
        if (WorkItemDesc != null)
        {
            GameObject.DestroyImmediate(WorkItemDesc);
        }
        // The copy lets ItemValue be rewritten below without changing the shared template.
        WorkItemDesc = GameObject.Instantiate(item);

        if (WorkItemDesc.ItemTypeToSell == StoreItemDesc.ItemTypes.ItemUpgrade)
        {
            // For upgrades, the template value is treated as a base and replaced by the
            // inventory's computed upgrade cost.
            WorkItemDesc.ItemValue = GameLogicEngine.Engine.Instance.Player.PlayerInventory.CalcUpgradeCost((ulong)WorkItemDesc.ItemValue);
        }
        if (WorkItemDesc.ItemTypeToSell == StoreItemDesc.ItemTypes.ResearchPoints)
        {            
            WorkItemDesc.ItemValue = GameLogicEngine.Engine.Instance.BonusLib.CalcPrice((int)WorkItemDesc.ItemValue);
        }
        controller.SetItemDesc(WorkItemDesc);        
    }

    public void OnBuy()
    {
        bool need_update_price = WorkItemDesc.ItemTypeToSell == StoreItemDesc.ItemTypes.ItemUpgrade
            || WorkItemDesc.ItemTypeToSell == StoreItemDesc.ItemTypes.ResearchPoints;
        // Price-adjusted types report the template's unscaled value to the ads and spend calls;
        // other types report the clone's value.
        int value = need_update_price ? (int)TestItem.ItemValue : (int)WorkItemDesc.ItemValue;
        switch (WorkItemDesc.PriceType)
        {
            case CurrencyDesc.PriceType.ADS:
                ads_manager.Instance.Show(AdsShowResultHandler, "STORE", WorkItemDesc.ItemTypeToSell.ToString(), value);
                break;
            case CurrencyDesc.PriceType.HardCurrency:
                // The item is granted only if the spend call returns true.
                if (GameLogicEngine.Engine.Instance.Player.SpendHardCurrency(WorkItemDesc.Price, "STORE", WorkItemDesc.ItemTypeToSell.ToString(), value))
                {
                    ApplyPurchase();
                }
                break;
            case CurrencyDesc.PriceType.Purchase:
                // The callback here only shows the thanks panel; this branch does not call
                // ApplyPurchase.
                IAP_Manager.Instance.Buy(WorkItemDesc.PurchaseID, () => { CongratulationPanel.Instance.ThanksForPurchase(WorkItemDesc.ItemIconToSell, WorkItemDesc.ItemValue); });
                break;
            case CurrencyDesc.PriceType.ResearchPoints:
                if (GameLogicEngine.Engine.Instance.Player.Tokens.Spend(WorkItemDesc.Price))
                {
                    ApplyPurchase();
                }
                break;
            default:
                break;
        }
    }

    void AdsShowResultHandler(UnityEngine.Advertisements.ShowResult res)
    {        
        // Skipped grants nothing; Failed and Finished both go on to ApplyPurchase.
        switch (res)
        {
            case UnityEngine.Advertisements.ShowResult.Skipped:
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
            case UnityEngine.Advertisements.ShowResult.Finished:
                ApplyPurchase();
                break;
            default:
                break;
        }
    }

    void ApplyPurchase()
    {
        // apply resourc to player
        if (DropItemOnBuy) controller.SetItemDesc(null);
        switch (WorkItemDesc.ItemTypeToSell)
        {
            case StoreItemDesc.ItemTypes.Money:
            // An upgrade item is paid out as money equal to its computed cost.
            case StoreItemDesc.ItemTypes.ItemUpgrade:
                GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchMoney, GUIAudioManager.Chanel.ResourcesBlow);
                GameLogicEngine.Engine.Instance.Player.Money.Add(WorkItemDesc.ItemValue);
                break;
            case StoreItemDesc.ItemTypes.HardCurrency:
                GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchGems, GUIAudioManager.Chanel.ResourcesBlow);
                GameLogicEngine.Engine.Instance.Player.AddHardCurrency(WorkItemDesc.ItemValue, false);
                break;
            case StoreItemDesc.ItemTypes.ResearchPoints:
                GUIAudioManager.Instance.Play(GUIAudioManager.Instance.MuchRP, GUIAudioManager.Chanel.ResourcesBlow);
                GameLogicEngine.Engine.Instance.Player.Tokens.Add(WorkItemDesc.ItemValue);
                break;
            default:
                break;
        }
        CongratulationPanel.Instance.ThanksForPurchase(WorkItemDesc.ItemIconToSell, WorkItemDesc.ItemValue);
    }
}
