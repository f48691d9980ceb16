// Stand-in for the Android in-app billing result types (BillingResult, GooglePurchaseTemplate,
// GoogleProductTemplate, AndroidInventory).
using System.Collections.Generic;

public class BillingResult
{
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null) { this.response = response; this.message = message; this.purchase = purchase; }
    public bool isSuccess { get { return response == 0; } }
}

/// <summary>
/// Only the SKU is kept, while a real Play purchase also carries an order id and a token.
/// </summary>
public class GooglePurchaseTemplate
{
    public string SKU;
}

public class GoogleProductTemplate
{
    public string SKU, LocalizedPrice;
}

public class AndroidInventory
{
    public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public Dictionary<string, GooglePurchaseTemplate> Purchases = new Dictionary<string, GooglePurchaseTemplate>();
    public bool IsProductPurchased(string sku) { return Purchases.ContainsKey(sku); }
}
