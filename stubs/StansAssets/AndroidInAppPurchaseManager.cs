// Stand-in for Stan's Assets' AndroidInAppPurchaseManager: billing that connects and lists products, and answers every purchase as not paid.
using System;
using System.Collections.Generic;

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionBillingSetupFinished = null;
    public static event Action<BillingResult> ActionRetrieveProducsFinished = null;
    public static event Action<BillingResult> ActionProductPurchased = null;

    static AndroidInAppPurchaseManager client = null;
    static int orders = 0;

    bool connected;
    AndroidInventory inventory = new AndroidInventory();

    public static AndroidInAppPurchaseManager Client
    {
        get
        {
            if (client == null)
                client = new AndroidInAppPurchaseManager();
            return client;
        }
    }

    public bool IsConnected
    {
        get { return connected; }
    }

    public AndroidInventory Inventory
    {
        get { return inventory; }
    }

    /// <summary>Registers a product, as the plug-in's settings list them.</summary>
    public void AddProduct(string SKU)
    {
        inventory.Product(SKU);
    }

    public void Connect()
    {
        connected = true;
        if (ActionBillingSetupFinished != null)
            ActionBillingSetupFinished(new BillingResult(BillingResult.OK, "Billing connected"));
    }

    /// <summary>Answers with the products registered or asked about so far.</summary>
    public void RetrieveProducDetails()
    {
        if (ActionRetrieveProducsFinished != null)
            ActionRetrieveProducsFinished(new BillingResult(BillingResult.OK, "Products retrieved"));
    }

    public void Purchase(string SKU)
    {
        NotPaid(SKU);
    }

    public void Subscribe(string SKU)
    {
        NotPaid(SKU);
    }

    public void Consume(string SKU)
    {
        inventory.purchases.Remove(SKU);
    }

    /// <summary>
    /// For tests only: adds a paid purchase of SKU to the inventory and reports it as purchased.
    /// </summary>
    public GooglePurchaseTemplate TestGrantPurchase(string SKU)
    {
        inventory.Product(SKU);
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = SKU;
        purchase.OrderId = "TEST." + (++orders);
        purchase.OriginalJson = "{\"orderId\":\"" + purchase.OrderId + "\",\"productId\":\"" + SKU + "\"}";
        purchase.Signature = string.Empty;
        inventory.purchases[SKU] = purchase;
        BillingResult result = new BillingResult(BillingResult.OK, "Purchased");
        result.Purchase = purchase;
        if (ActionProductPurchased != null)
            ActionProductPurchased(result);
        return purchase;
    }

    void NotPaid(string SKU)
    {
        inventory.Product(SKU);
        if (ActionProductPurchased != null)
            ActionProductPurchased(new BillingResult(BillingResult.ERROR, "Purchase of " + SKU + " not paid"));
    }
}
