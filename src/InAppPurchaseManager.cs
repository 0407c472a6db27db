/*
 * Connects the game to Google Play billing through the GoogleIAB plugin and turns store events
 * into saved unlocks and coin balances in PlayerPrefs. Start initialises billing, subscribes a
 * handler to each of the eight GoogleIABManager events, and schedules an inventory query five
 * seconds later. The inventory reply caches the SKU list, asks to consume every owned purchase,
 * and saves each SKU's price. Purchase and consume callbacks compare the product ID with the
 * entries of allSkus and write the matching reward keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseManager : MonoBehaviour
{
    public static string pricesArrayKey = "pricesArrayKey";
    /// <summary>
    /// Order matters: consumePurchaseSucceededEvent matches by index, with 0 for no ads, 1 for
    /// bikes, 2 for bikes plus levels, and 3 to 5 for the coin packs.
    /// </summary>
    public static string[] allSkus = new string[6]
    {
        "com.daldalor.bikeracingmoto.noads",
        "com.daldalor.bikeracingmoto.unlockallbikes",
        "com.daldalor.bikeracingmoto.unlockalllevels",
        "com.daldalor.bikeracingmoto.5kcoins",
        "com.daldalor.bikeracingmoto.15kcoins",
        "com.daldalor.bikeracingmoto.30kcoins"
    };
    public static List<string> prices = new List<string>();
    /// <summary>
    /// Null until the first successful inventory query, then replaced by each later one with the
    /// SKU details the store returned.
    /// </summary>
    public static List<GoogleSkuInfo> storeProducts;

    private void Start()
    {
        string[] strArray = new string[3]{"1","2","3"};
        PlayerPrefsX.SetStringArray(pricesArrayKey, strArray);
        string key = "your public key from the Android developer portal here";
        key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(key);
        GoogleIABManager.billingSupportedEvent += this.billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += this.billingNotSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent += this.purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += this.purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += this.queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += this.queryInventoryFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += this.consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += this.consumePurchaseFailedEvent;
        // Invoke finds initQueryInventory by name, so renaming that method without changing this
        // string stops the inventory query from running.
        Invoke("initQueryInventory", 5.0f);
    }

    private void initQueryInventory()
    {
        GoogleIAB.queryInventory(allSkus);
    }

    private void billingSupportedEvent() => Debug.Log("Renlatia billingSupportedEvent");

    private void billingNotSupportedEvent(string error) => Debug.Log("Renlatia billingNotSupportedEvent: " + error);

    /// <summary>
    /// Rewards are written as soon as the store reports success; each check compares the full
    /// product ID, so an ID outside allSkus writes no reward.
    /// </summary>
    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
      Debug.Log("Renlatia purchased Item=" + purchase.productId);
      if (purchase.productId == "com.daldalor.bikeracingmoto.noads")
        PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
      if (purchase.productId == "com.daldalor.bikeracingmoto.unlockallbikes")
      {
        PlayerPrefs.SetInt("UnlockBikes0", 1);
        PlayerPrefs.SetInt("UnlockBikes1", 1);
        PlayerPrefs.SetInt("UnlockBikes2", 1);
        PlayerPrefs.SetInt("UnlockBikes3", 1);
        PlayerPrefs.SetInt("UnlockBikes4", 1);
        // Stores 5, matching the five per-bike flags set just above.
        PlayerPrefs.SetInt("UnlockBikes", 5);
      }
      if (purchase.productId == "com.daldalor.bikeracingmoto.unlockalllevels")
      {
        PlayerPrefs.SetInt("UnlockBikes0", 1);
        PlayerPrefs.SetInt("UnlockBikes1", 1);
        PlayerPrefs.SetInt("UnlockBikes2", 1);
        PlayerPrefs.SetInt("UnlockBikes3", 1);
        PlayerPrefs.SetInt("UnlockBikes4", 1);
        PlayerPrefs.SetInt("UnlockBikes", 5);
        // LevelComplete compares the current level against UnlockLevels when it pays coins and
        // unlocks the next level.
        PlayerPrefs.SetInt("UnlockLevels", 10);
      }

      if (purchase.productId == "com.daldalor.bikeracingmoto.5kcoins")
      {
        // GetInt returns 0 for a missing key, so with no saved balance the 5k pack leaves
        // Total_Coins at 5000, while a balance of 1200 becomes 6200.
        PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 5000);
      }
      if (purchase.productId == "com.daldalor.bikeracingmoto.15kcoins")
      {
        PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 15000);
      }
      if (purchase.productId == "com.daldalor.bikeracingmoto.30kcoins")
      {
        PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 30000);
      }
      else
        GoogleIAB.consumeProduct(purchase.productId);
    }

    /// <summary>
    /// Querying again lets queryInventorySucceededEvent consume anything the store still lists as
    /// owned.
    /// </summary>
    private void purchaseFailedEvent(string error, int response)
    {
      Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
      GoogleIAB.queryInventory(allSkus);
    }

    /// <summary>
    /// Failures are dropped, so storeProducts and the saved prices keep whatever the last
    /// successful query left.
    /// </summary>
    private void queryInventoryFailedEvent(string error)
    {
    }

    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
      storeProducts = skus;
      foreach (GooglePurchase purchase in purchases)
      {
        Debug.Log("Renlatia found owned Item Warning..###" + purchase.productId);
        // Each owned purchase is consumed; when that succeeds, consumePurchaseSucceededEvent
        // writes the reward for its product ID.
        GoogleIAB.consumeProduct(purchase.productId);
      }
      foreach (GoogleSkuInfo sku in skus)
      {
        // The price string is saved under the product ID itself as key, so the last known price
        // survives restarts and later failed queries.
        PlayerPrefs.SetString(sku.productId, sku.price);
        Debug.Log("-- Found items prices " + PlayerPrefs.GetString(sku.productId) + " " + sku.productId);
      }
    }

    /// <summary>
    /// Matches by position in allSkus, so reordering that array changes which reward each product
    /// gets; unmatched IDs change nothing.
    /// </summary>
    private void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
      if (purchase.productId == allSkus[0])
      {
        PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
      }
      else if (purchase.productId == allSkus[1])
      {
        PlayerPrefs.SetInt("UnlockBikes0", 1);
        PlayerPrefs.SetInt("UnlockBikes1", 1);
        PlayerPrefs.SetInt("UnlockBikes2", 1);
        PlayerPrefs.SetInt("UnlockBikes3", 1);
        PlayerPrefs.SetInt("UnlockBikes4", 1);
        PlayerPrefs.SetInt("UnlockBikes", 5);
      }
      else if (purchase.productId == allSkus[2])
      {
        PlayerPrefs.SetInt("UnlockBikes0", 1);
        PlayerPrefs.SetInt("UnlockBikes1", 1);
        PlayerPrefs.SetInt("UnlockBikes2", 1);
        PlayerPrefs.SetInt("UnlockBikes3", 1);
        PlayerPrefs.SetInt("UnlockBikes4", 1);
        PlayerPrefs.SetInt("UnlockBikes", 5);
        PlayerPrefs.SetInt("UnlockLevels", 10);
      }
      else if (purchase.productId == allSkus[3])
      {
        PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 5000);
      }
      else if (purchase.productId == allSkus[4])
      {
        PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 15000);
      }
      else if (purchase.productId == allSkus[5])
      {
        PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 30000);
      }
    }

    private void consumePurchaseFailedEvent(string error) => Debug.Log("consumePurchaseFailedEvent: " + error);
}
