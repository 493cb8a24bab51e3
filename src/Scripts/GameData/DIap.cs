/*
 * Holds one in-app purchase product and, statically, drives the Google Play billing flow for every
 * entry in Data.Iap. InitIapLocal loads each purchase flag from PlayerPrefs. InitPlugins registers
 * every sku, loads the store and, on success, chains OnStoreInited to OnProductDetailsRetrieved,
 * which caches localized prices in settings and refreshes purchase flags. Purchases go through
 * AttemptPurchase, then Purchase, and finish in OnPurchaseComplete, with pendingPurchase allowing
 * only one at a time. Callbacks are kept in static fields and cleared after they fire.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class DIap
{
    public string id;
    public string sku;

    /// <summary>
    /// Last known localized price, persisted under "price_" plus id; empty until product details
    /// have been retrieved once.
    /// </summary>
    public string defaultPrice { get { return GameSettings.GetPrefs<string>("price_" + id, string.Empty); } set { GameSettings.SetPrefs("price_" + id, value); } }

    bool isPurchased;
    public bool IsPurchased
    {
        get { return isPurchased; }
    }

    bool GetIsPurchased()
    {
        // The flag is stored under the product id itself as 1 or 0; any other stored value reads
        // as not purchased.
        isPurchased = PlayerPrefs.GetInt(id, 0) == 1;
        return isPurchased;
    }

    /// <summary>
    /// Updates the cached flag and persists it; called both from store results and after a
    /// successful purchase.
    /// </summary>
    public void SetIsPurchased(bool purchased)
    {
        isPurchased = purchased;
        CalculatePurchasesCount();
        PlayerPrefs.SetInt(id, isPurchased ? 1 : 0);
    }

    public void Init()
    {
        GetIsPurchased();
    }

    public string GetPrice()
    {
        // Live store details are used only after initialisation; otherwise, or if the sku has no
        // details, the cached price is returned.
        if (isInited)
        {
            GoogleProductTemplate temp = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(sku);
            if (temp != null)
            {
                return temp.LocalizedPrice;
            }
        }

        return defaultPrice;
    }

    public string GetRawPrice()
    {
        if (isInited)
        {
            GoogleProductTemplate temp = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(sku);
            if (temp != null)
            {
                // Keeps only digit characters, so a price rendered as "1.99" becomes "199".
                return Regex.Replace(temp.Price.ToString(), "[^0-9]", string.Empty);
            }
        }

        return "0";
    }

    public string GetCurrencyCode()
    {
        if (isInited)
        {
            GoogleProductTemplate temp = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(sku);
            if (temp != null)
            {
                return temp.PriceCurrencyCode;
            }
        }

        return "UNKNOWN";
    }

    /// <summary>
    /// Already-owned items report Success with code 0 without contacting the store; with no network
    /// the callback gets Fail and -404.
    /// </summary>
    public void AttemptPurchase(Action<PurchaseState, int> purchasedCallback = null)
    {
        if (IsPurchased)
        {
            if (purchasedCallback != null)
                purchasedCallback(DIap.PurchaseState.Success, 0);
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogError("Store unavailable at this time");

            if(purchasedCallback != null)
                purchasedCallback(DIap.PurchaseState.Fail, -404);
        }
        else
        {
            Purchase(this, purchasedCallback);
        }
    }

    /// <summary>
    /// A product counts as available here when it has a sku.
    /// </summary>
    public bool IsValidOnThisPlatform()
    {
        return !string.IsNullOrEmpty(sku);
    }

    /// <summary>
    /// Linear search; returns the first entry with an equal sku, or null.
    /// </summary>
    public static DIap GetIAPFromSku(string sku)
    {
        for (int i = 0; i < Data.Iap.Length; ++i)
        {
            if (Data.Iap[i].sku == sku)
                return Data.Iap[i];
        }

        return null;
    }

    static Action<bool> OnPluginsInitedCallback;
    static Action<PurchaseState, int> OnPurchasedCallback;

    /// <summary>
    /// True only when the first product's price has been cached and the billing client reports its
    /// inventory loaded.
    /// </summary>
    public static bool isInited
    {
        get
        {
            if (!IsStoreCached)
                return false;

            return AndroidInAppPurchaseManager.Client.IsInventoryLoaded;
        }
    }

    public static bool IsStoreCached
    {
        get
        {
            // Checks only the first entry, so Data.Iap must contain at least one product.
            return !string.IsNullOrEmpty(Data.Iap[0].defaultPrice);
        }
    }

    public static void InitIapLocal()
    {
        for (int i = 0; i < Data.Iap.Length; ++i)
        {
            Data.Iap[i].Init();
        }
    }

    public static void CalculatePurchasesCount()
    {
        int val = 0;
        for (int i = 0; i < Data.Iap.Length; ++i)
        {
            if (Data.Iap[i].isPurchased)
                ++val;
        }
    }

    public static void InitPlugins(Action<bool> pluginsInitedCallback = null)
    {
        // A call after a successful setup just reports true and does not reload the store.
        if (isInited)
        {
            if (pluginsInitedCallback != null)
                pluginsInitedCallback(true);
            return;
        }

        OnPluginsInitedCallback = pluginsInitedCallback;

        int iap = 0;
        for (int i = 0; i < Data.Iap.Length; ++i)
        {
            ++iap;
            AndroidInAppPurchaseManager.Client.AddProduct(Data.Iap[i].sku);
        }

        Debug.Log(iap + " products added. Initialising Store");

        // If the client is already connecting, the call fails at once and the stored callback is
        // dropped.
        if (AndroidInAppPurchaseManager.Client.IsConnectingToServiceInProcess)
        {
            Debug.Log("Cannot init store. Currently connecting");
            if (OnPluginsInitedCallback != null)
                OnPluginsInitedCallback(false);
            OnPluginsInitedCallback = null;
        }
        else
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnStoreInited;
            AndroidInAppPurchaseManager.ActionProductPurchased += OnPurchaseComplete;

            AndroidInAppPurchaseManager.Client.LoadStore("YOUR_GOOGLE_PLAY_LICENSE_KEY");
        }
    }

    static void Purchase(DIap iap, Action<PurchaseState, int> purchasedCallback = null)
    {
        // pendingPurchase is empty when idle; a second purchase while one is open fails with code
        // -111.
        if (pendingPurchase != string.Empty)
        {
            Debug.Log("Purchase pending: " + pendingPurchase + ". Finish current purchase first.");
            if (purchasedCallback != null)
                purchasedCallback(PurchaseState.Fail, -111);
            return;
        }

        Debug.Log("Attempting to make purchase: " + iap.id);
        pendingPurchase = iap.id;
        OnPurchasedCallback = purchasedCallback;
        // The caller's callback is held in a static field until OnPurchaseComplete.
        AndroidInAppPurchaseManager.Client.Purchase(iap.sku);
    }

    public static void RestorePurchases(Action<bool, int> completeCallback = null)
    {
        // On this platform restore always reports failure with code -5.
        Debug.LogWarning("Can only restore purchases on iOS");
        if (completeCallback != null)
            completeCallback(false, -5);
    }

    static void OnStoreInited(BillingResult result)
    {
        if (result.IsSuccess)
        {
            // Product details are requested only after billing setup succeeds; the handler removes
            // itself once details arrive successfully.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnProductDetailsRetrieved;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
        else
        {
            Debug.LogError("Android IAP failed to initialise");
            if (OnPluginsInitedCallback != null)
                OnPluginsInitedCallback(false);
            OnPluginsInitedCallback = null;
        }
    }

    static void OnProductDetailsRetrieved(BillingResult result)
    {
        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnProductDetailsRetrieved;

            //cached on all platforms
            GoogleProductTemplate pTemplate;
            GooglePurchaseTemplate purchaseTemp;

            for (int i = 0; i < Data.Iap.Length; ++i)
            {
                pTemplate = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(Data.Iap[i].sku);

                if (pTemplate != null)
                {
                    Data.Iap[i].defaultPrice = pTemplate.LocalizedPrice;
                }

                purchaseTemp = AndroidInAppPurchaseManager.Client.Inventory.GetPurchaseDetails(Data.Iap[i].sku);

                // A product with no purchase record is stored as not purchased.
                if (purchaseTemp == null)
                {
                    //no data, potential error
                    Data.Iap[i].SetIsPurchased(false);
                }
                else
                {
                    // Only the PURCHASED state counts as owned; other purchase states store false.
                    Data.Iap[i].SetIsPurchased(purchaseTemp.State == GooglePurchaseState.PURCHASED);
                }
            }

            if (OnPluginsInitedCallback != null)
                OnPluginsInitedCallback(true);
            OnPluginsInitedCallback = null;
        }
        else
        {
            Debug.LogError("Android IAP failed to initialise: " + result.Message);
            if (OnPluginsInitedCallback != null)
                OnPluginsInitedCallback(false);
            OnPluginsInitedCallback = null;
        }
    }

    static void OnPurchaseComplete(BillingResult result)
    { 
        // Cleared first so another purchase can start regardless of this result.
        pendingPurchase = string.Empty;
        // Response code 7 is handled like success for marking the item owned, but the callback
        // below reports Success only when IsSuccess is true.
        if (result.IsSuccess || result.Response == 7)
        {
            Debug.LogError("Purchase successful");
            DIap iap = GetIAPFromSku(result.Purchase.SKU);
            if (iap != null)
            {
                iap.SetIsPurchased(true);
            }
        }
        else
        {
            Debug.LogError("Purchase failed: " + result.Message);
            DIap iap = GetIAPFromSku(result.Purchase.SKU);
        }

        // The callback gets the raw billing response code alongside the state, then is cleared so
        // it fires once.
        if (OnPurchasedCallback != null)
            OnPurchasedCallback(result.IsSuccess ? PurchaseState.Success : PurchaseState.Fail, result.Response);
        OnPurchasedCallback = null;
    }

    static string pendingPurchase = string.Empty;

    /// <summary>
    /// Outcome reported to purchase callbacks.
    /// </summary>
    public enum PurchaseState
    {
        Success,
        Fail,
        Deffered
    }
}
