// Stand-in for Stan's Assets' GooglePurchaseTemplate: one purchase and its receipt.
public class GooglePurchaseTemplate
{
    public string SKU;
    public string OrderId;
    public string OriginalJson;
    public string Signature;
}
