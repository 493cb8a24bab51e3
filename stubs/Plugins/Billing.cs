// Stand-in for the Android in-app billing SDK (AndroidInAppPurchaseManager and its templates). Nothing is paid
// here: every purchase answers unpaid (response 1, user cancelled). The store answers setup and product details
// while the device is online.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GooglePurchaseState { PURCHASED, CANCELED, REFUNDED }

public class GooglePurchaseTemplate
{
    public string SKU;
    public GooglePurchaseState State;
}

public class GoogleProductTemplate
{
    public string SKU;
    public string LocalizedPrice;
    public long Price;
    public string PriceCurrencyCode;
}

public class BillingResult
{
    public int Response;
    public string Message;
    public GooglePurchaseTemplate Purchase;
    public bool IsSuccess => Response == 0;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }
}

public class GoogleInventory
{
    internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
    internal readonly Dictionary<string, GooglePurchaseTemplate> purchases = new Dictionary<string, GooglePurchaseTemplate>();

    public GoogleProductTemplate GetProductDetails(string sku) => products.TryGetValue(sku, out var p) ? p : null;
    public GooglePurchaseTemplate GetPurchaseDetails(string sku) => purchases.TryGetValue(sku, out var p) ? p : null;
}

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
    public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
    public static event Action<BillingResult> ActionProductPurchased = delegate { };

    public static AndroidInAppPurchaseManager Client { get; private set; } = new AndroidInAppPurchaseManager();

    readonly List<string> skus = new List<string>();
    bool connected;

    public GoogleInventory Inventory { get; } = new GoogleInventory();
    public bool IsConnectingToServiceInProcess => false;
    public bool IsInventoryLoaded { get; private set; }

    public void AddProduct(string sku) { if (!skus.Contains(sku)) skus.Add(sku); }

    public void LoadStore(string licenseKey)
    {
        connected = Application.internetReachability != NetworkReachability.NotReachable;
        // The setup result fires before LoadStore returns; the SDK sends it later, once the
        // billing service answers.
        ActionBillingSetupFinished(connected ? new BillingResult(0, "Setup successful") : new BillingResult(3, "Billing service unavailable"));
    }

    public void RetrieveProducDetails()
    {
        foreach (string sku in skus)
            Inventory.products[sku] = new GoogleProductTemplate { SKU = sku, LocalizedPrice = "$0.99", Price = 990000, PriceCurrencyCode = "USD" };
        IsInventoryLoaded = true;
        ActionRetrieveProducsFinished(new BillingResult(0, "Inventory loaded"));
    }

    /// <summary>Shows the store's purchase sheet; the answer comes on the next frame.</summary>
    public void Purchase(string sku)
    {
        Debug.Log("[Billing] purchase sheet for " + sku);
        SdkCallbacks.NextFrame(() =>
        {
            var purchase = new GooglePurchaseTemplate { SKU = sku, State = GooglePurchaseState.CANCELED };
            if (!connected || Application.internetReachability == NetworkReachability.NotReachable)
            {
                ActionProductPurchased(new BillingResult(3, "Billing service unavailable", purchase));
            }
            else ActionProductPurchased(new BillingResult(1, "User cancelled: not paid", purchase));
        });
    }
}
