using System.Collections.Generic;
using Billing;

/// <summary>
/// Buys bucks packages through the store's billing service. Only a paid purchase that the server
/// validates gives the bucks, and it is consumed then.
/// </summary>
public static class GlobalStoreManager
{
    /// <summary>
    /// State of the debug label (DEBUGmanager); it lets nothing through unpaid.
    /// </summary>
    public static bool isFakeReceive = false;

    /// <summary>
    /// Store product id to its price as the store shows it.
    /// </summary>
    public static Dictionary<string, string> storePriceList
    {
        get
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            foreach (string sku in BillingService.Prices.Keys)
                list.Add(sku, BillingService.PriceText(sku));
            return list;
        }
    }

    /// <summary>
    /// Store product id to its price.
    /// </summary>
    public static Dictionary<string, float> storePriceOnlyList
    {
        get { return new Dictionary<string, float>(BillingService.Prices); }
    }

    public static void purchase(string sku)
    {
        BillingService.Purchase(sku, onPurchase);
    }

    /// <summary>
    /// Delivers purchases paid earlier and never consumed, e.g. when the app closed before the
    /// server validated them.
    /// </summary>
    public static void chekUnconsumedProduct()
    {
        foreach (BillingResult result in new List<BillingResult>(BillingService.Unconsumed))
        {
            if (result.IsPaid)
                validate(result);
        }
    }

    static void onPurchase(BillingResult result)
    {
        if (result.IsPaid)
            validate(result);
        else
            MainMenuManager.removeLoading();
    }

    static void validate(BillingResult result)
    {
        PlayfabManager.validateAndroidPurchase(result.Receipt, result.Signature, result.Currency, result.Price, (isValid, message) =>
        {
            if (!isValid)
            {
                MainMenuManager.removeLoading();
                return;
            }
            BillingService.Consume(result);
            StoreBucksHandler store = MainMenuManager.instance.pnl_Store_Bucks.GetComponent<StoreBucksHandler>();
            foreach (CreditShopData item in CreditShopData.objectList.Values)
            {
                if (item.store_google == result.Sku)
                {
                    store.tempData = item;
                    store.giveBucksPurchased();
                }
            }
        });
    }
}
