// Stand-in for the Google Play billing plugin: there is no store here. It answers on the next frame
// as a store that takes no payment: it holds no product, price or purchase until a test's own call
// puts them there, and a purchase fails unless a test's own call lets it through.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
    public string price;
}

public static class GoogleIAB
{
    public static void init(string publicKey) { GoogleIABManager.init(); }
    public static void queryInventory(string[] skus) { GoogleIABManager.queryInventory(skus); }
    public static void purchaseProduct(string sku) { GoogleIABManager.purchase(sku); }
    public static void consumeProduct(string sku) { GoogleIABManager.consume(sku); }
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
    static readonly HashSet<string> owned = new HashSet<string>();

    // For the tests: the store sells sku at price.
    public static void addProduct(string sku, string price) { prices[sku] = price; }

    // For the tests: the player pays for sku.
    public static void completePurchase(string sku)
    {
        owned.Add(sku);
        EngineLoop.NextFrame(() => purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku }));
    }

    public static void Reset()
    {
        prices.Clear();
        owned.Clear();
        billingSupportedEvent = null;
        billingNotSupportedEvent = null;
        purchaseSucceededEvent = null;
        purchaseFailedEvent = null;
        queryInventorySucceededEvent = null;
        queryInventoryFailedEvent = null;
        consumePurchaseSucceededEvent = null;
        consumePurchaseFailedEvent = null;
    }

    internal static void init()
    {
        Debug.Log("Billing: init");
        EngineLoop.NextFrame(() => billingSupportedEvent?.Invoke());
    }

    internal static void queryInventory(string[] skus)
    {
        Debug.Log("Billing: query inventory");
        EngineLoop.NextFrame(() => queryInventorySucceededEvent?.Invoke(
            skus.Where(owned.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
            skus.Where(prices.ContainsKey).Select(s => new GoogleSkuInfo { productId = s, price = prices[s] }).ToList()));
    }

    internal static void purchase(string sku)
    {
        Debug.Log("Billing: purchase " + sku + " not paid");
        EngineLoop.NextFrame(() => purchaseFailedEvent?.Invoke("not paid", 1));
    }

    internal static void consume(string sku)
    {
        Debug.Log("Billing: consume " + sku);
        EngineLoop.NextFrame(() =>
        {
            if (owned.Remove(sku)) consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
            else consumePurchaseFailedEvent?.Invoke(sku + " is not owned");
        });
    }
}
