/*
 * Connects to Android billing, grants in-game currency or a starter kit for purchases, and
 * restores owned purchases that were never recorded. Init subscribes to purchase events once and
 * to the setup event on each connect; a failed connect retries after a delay. Both the restore
 * pass and live purchases go through OnProcessingConsumeProduct. It grants the reward, stores the
 * order ID in the engine's purchase cache, consumes the product, sends the receipt for
 * verification and saves. Buy keeps one completion callback, which runs on each later successful
 * grant.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class IAP_Manager : MonoBehaviour
{
    /// <summary>
    /// Blocks repeat plain Init calls and makes sure the purchase handler is added only once, so a
    /// reconnect never grants a purchase twice.
    /// </summary>
    bool first_init = true;
    
    public float ReinitDelay = 1f;
    
    [HideInInspector]
    public StoreItemDesc[] ItemsToSell;

    static Dictionary<string, int> iw;
    
    Regex rgx = new Regex(@"[.,0-9]");

    bool Reinit;
    Action OnComplete;

    public string PublicKey;
    private static IAP_Manager _instance;
    
    public static IAP_Manager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IAP_Manager>();
                _instance.Init();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Without reinit, only the first call does anything; a reinit pass reconnects but keeps the
    /// existing purchase subscription.
    /// </summary>
    public void Init(bool reinit = false)
    {
        if (!reinit && !first_init)
            return;


        DontDestroyOnLoad(gameObject);

        if (first_init)
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;

        first_init = false;


        // Added on every connect attempt; OnBillingConnected removes itself first, so retries
        // never stack handlers.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.Client.Connect();
    }
    
    void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.IsSuccess)
        {
            Debug.Log("IAP manager connected");

            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();

        }
        else {
            Debug.Log("IAP manager connection failed: " + result.Message);
            // The retry delay here is a fixed ten seconds.
            MEC.Timing.RunCoroutine(WaitReInit(10f));
        }
    }

    void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.IsSuccess)
        {

            // Restore pass: an owned product whose order ID is not in PurchasesCache is granted
            // now, which covers purchases that were never processed earlier.
            foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(p.SKU))
                {
                    GooglePurchaseTemplate purchase = AndroidInAppPurchaseManager.Client.Inventory.GetPurchaseDetails(p.SKU);
                    if (!GameLogicEngine.Engine.Instance.PurchasesCache.Contains(purchase.OrderId))
                        OnProcessingConsumeProduct(purchase, p);
                        
                }
            }
        }
        else
        {
            Debug.Log("Can't retrive products inventory");
        }
        Debug.Log("Connection Response: " + result.Response.ToString() + " " + result.Message);
    }

    System.Collections.Generic.IEnumerator<float> WaitReInit(float delay)
    {
        yield return MEC.Timing.WaitForSeconds(delay);
        Init(true);

    }

    void OnProductPurchased(BillingResult result) {
        if (result.IsSuccess)
        {
            foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products)
            {
                
                // Looks up the template matching the purchased SKU, so that price and currency
                // reach the payment report.
                if (p.SKU == result.Purchase.SKU)
                {
                    OnProcessingConsumeProduct(result.Purchase, p);
                    break;
                }
                    
            }
        }
        else {
            var message = "Error code:" + result.Response.ToString() + ", error message: " + result.Message;
            Debug.LogWarning("Purchase Failed! Reason: " + message);
            Fabric.Crashlytics.Crashlytics.RecordCustomException("Purchase failed", message, "no stack");
        }

        
    }

    void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase, GoogleProductTemplate tpl)
    {
        // An SKU not listed below keeps 0 and still goes to AddHardCurrency.
        int gamecoins =0;
        
        
        switch (purchase.SKU)
        {
            case "com.deepraid.gold100":
                gamecoins = 100;
                break;
            case "com.deepraid.gold1250":
                gamecoins = 1250;
                break;
             case "com.deepraid.gold275":
                gamecoins = 275;
                break;
            case "com.deepraid.gold3250":
                gamecoins = 3250;
                break;
            case "com.deepraid.gold600":
                gamecoins = 600;
                break;
            case "com.deepraid.gold6900":
                gamecoins = 6900;
                break;
            case "test_starter_kit_1":
                gamecoins = 1;
                break;

        }
        bool result = false;
        // The starter kit takes its own grant path and is skipped for consumption below, so it
        // stays owned in the inventory.
        if (purchase.SKU != "test_starter_kit_1")
            result = GameLogicEngine.Engine.Instance.Player.AddHardCurrency(gamecoins, true);
        else
            result = GameLogicEngine.Engine.Instance.Player.AddStarterKit();

        // When the grant returns false, nothing is recorded, consumed or saved, so a later restore
        // pass can try again.
        if (result)
        {
            GameLogicEngine.Engine.Instance.PurchasesCache.Add(purchase.OrderId);
            if (tpl.SKU != "test_starter_kit_1")
                AndroidInAppPurchaseManager.Client.Consume(tpl.SKU);

            try
            {
                // The verification result arrives in a callback. A bad status marks the user as a
                // cheater and a good one reports the payment with the template price. In both
                // cases the reward has already been granted and stays granted.
                DevToDev.AntiCheat.VerifyReceipt(purchase.OriginalJson, purchase.Signature, PublicKey, (status) =>
                {
                    Debug.Log("Payment validation result: " + status.ToString());
                    if (status != DevToDev.ReceiptVerificationStatus.VERIFICATION_OK)
                        StatEngine.Instance.MarkUserAsCheater();
                    else
                        StatEngine.Instance.RealPayment(purchase.OrderId, Convert.ToDecimal(tpl.Price), purchase.SKU, tpl.PriceCurrencyCode);
                });
            }
            catch (Exception e)
            {
                // Only an exception thrown by the call itself is caught here; it is logged and the
                // grant stands.
                Fabric.Crashlytics.Crashlytics.RecordCustomException("Payment verification", "DevToDev.AntiCheat.VerifyReceipt", e.StackTrace);
            }

            GameLogicEngine.Engine.Instance.Player.AddStats(GameLogicEngine.ActorStatistics.Items.RealMoneyPayment, 1.0);

            // OnComplete is never cleared, so it also runs for later grants, including restored
            // ones, until Buy replaces it.
            if (OnComplete != null)
                OnComplete();
            SaveLoader.Instance.Save(false);
        }
    }

    


    /// <summary>
    /// Holds only one callback; a second Buy before the first finishes replaces the earlier one.
    /// </summary>
    public void Buy(string ProductID, Action onComplete)
    {
        OnComplete = onComplete;
        AndroidInAppPurchaseManager.Client.Purchase(ProductID);
    }

    public void Subscribe(string ProductID)
    {
        AndroidInAppPurchaseManager.Client.Subscribe(ProductID);
    }

    public bool CanTryToBuy()
    {
        // True only once billing is connected and product details have loaded.
        return (AndroidInAppPurchaseManager.Client.IsConnected && AndroidInAppPurchaseManager.Client.Inventory.Products.Count > 0);
    }

    public string GetLocalizedPrice(string ProductID)
    {
        if (CanTryToBuy())
        {
            var tpl = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(ProductID) as GoogleProductTemplate;
            // Returns the price and currency code joined by a space, or an empty string while the
            // store is not ready.
            return tpl.Price.ToString() + " " + tpl.PriceCurrencyCode;
        }
        return string.Empty;
    }
}
