// Stand-in for Stan's Assets' AndroidInventory: the known products and the purchases owned.
using System.Collections.Generic;

/// <summary>
/// Products are made with only their SKU set, on first mention; purchases enter through the
/// manager's test grant.
/// </summary>
public class AndroidInventory
{
    List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
    internal Dictionary<string, GooglePurchaseTemplate> purchases = new Dictionary<string, GooglePurchaseTemplate>();

    public List<GoogleProductTemplate> Products
    {
        get { return products; }
    }

    public bool IsProductPurchased(string SKU)
    {
        return purchases.ContainsKey(SKU);
    }

    public GooglePurchaseTemplate GetPurchaseDetails(string SKU)
    {
        GooglePurchaseTemplate purchase;
        purchases.TryGetValue(SKU, out purchase);
        return purchase;
    }

    public GoogleProductTemplate GetProductDetails(string SKU)
    {
        return Product(SKU);
    }

    /// <summary>The product SKU, added to the list on first mention.</summary>
    internal GoogleProductTemplate Product(string SKU)
    {
        foreach (GoogleProductTemplate p in products)
            if (p.SKU == SKU)
                return p;
        GoogleProductTemplate product = new GoogleProductTemplate();
        product.SKU = SKU;
        products.Add(product);
        return product;
    }
}
