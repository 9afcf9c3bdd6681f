// Stand-in for Stan's Assets' GoogleProductTemplate: a product on sale and its price.
public class GoogleProductTemplate
{
    public string SKU;
    public float Price = 0.99f;
    public string PriceCurrencyCode = "USD";
}
