// Stand-in for the Android in-app billing plug-in (AndroidInAppPurchaseManager). It takes no payment:
// every Purchase fails (unpaid) unless a test sets TestPays. Results are raised on the next frame.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager>
{
    const int OK = 0, ERROR = 6, ITEM_ALREADY_OWNED = 7, ITEM_NOT_OWNED = 8;

    // Test-only: when a test sets it true, Purchase succeeds. Default false: the stand-in answers unpaid.
    public static bool TestPays;
    static AndroidInventory inventory = new AndroidInventory();
    static List<string> skus = new List<string>();

    public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
    public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
    public static event Action<BillingResult> ActionProductPurchased = delegate { };
    public static event Action<BillingResult> ActionProductConsumed = delegate { };

    public AndroidInventory Inventory { get { return inventory; } }

    public void AddProduct(string sku)
    {
        Debug.Log("AndroidInAppPurchaseManager.AddProduct(" + sku + ")");
        if (!skus.Contains(sku)) skus.Add(sku);
    }

    public void LoadStore()
    {
        Debug.Log("AndroidInAppPurchaseManager.LoadStore()");
        // Setup here always reports success on the next frame, while on a device the billing
        // connection can fail, for example where no usable store is present.
        this.Later(() => ActionBillingSetupFinished(new BillingResult(OK, "billing set up")));
    }

    public void RetrieveProducDetails()
    {
        Debug.Log("AndroidInAppPurchaseManager.RetrieveProducDetails()");
        inventory.Products.Clear();
        // Prices are made up from each SKU's position, so the first is $0.99 and the third $2.99,
        // where the store would return its own prices.
        for (int i = 0; i < skus.Count; i++) inventory.Products.Add(new GoogleProductTemplate { SKU = skus[i], LocalizedPrice = "$" + i + ".99" });
        this.Later(() => ActionRetrieveProducsFinished(new BillingResult(OK, skus.Count + " products")));
    }

    public void Purchase(string sku)
    {
        BillingResult r;
        if (inventory.IsProductPurchased(sku)) r = new BillingResult(ITEM_ALREADY_OWNED, "item already owned");
        else if (!TestPays) r = new BillingResult(ERROR, "unpaid: the stand-in takes no payment");
        else
        {
            var p = new GooglePurchaseTemplate { SKU = sku };
            inventory.Purchases[sku] = p;
            r = new BillingResult(OK, "purchased", p);
        }
        Debug.Log("AndroidInAppPurchaseManager.Purchase(" + sku + "): " + r.response + " " + r.message);
        this.Later(() => ActionProductPurchased(r));
    }

    public void Consume(string sku)
    {
        GooglePurchaseTemplate p;
        BillingResult r = inventory.Purchases.TryGetValue(sku, out p) ? new BillingResult(OK, "consumed", p) : new BillingResult(ITEM_NOT_OWNED, "item not owned");
        inventory.Purchases.Remove(sku);
        Debug.Log("AndroidInAppPurchaseManager.Consume(" + sku + "): " + r.response + " " + r.message);
        this.Later(() => ActionProductConsumed(r));
    }


    public static void TestReset()
    {
        TestPays = false;
        inventory = new AndroidInventory();
        skus.Clear();
    }
}
