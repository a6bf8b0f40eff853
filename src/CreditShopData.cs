/*
 * Plain data record for one credit shop item, with quantity, currency type, per-store identifiers
 * and a price, kept in a static string-keyed dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CreditShopData
{
    public string id;
    public string icon;
    public int quantity;
    public string currency_type;
    public string store_apple;
    public string store_google;
    public int price_value;
    public bool discount_discount;

    /// <summary>
    /// Sets every field explicitly, so no string field is null after construction.
    /// </summary>
    public CreditShopData()
    {
        id = string.Empty;
        icon = string.Empty;
        quantity = 0;
        currency_type = string.Empty;
        store_apple = string.Empty;
        store_google = string.Empty;
        price_value = 0;
        discount_discount = false;
    }

    public static Dictionary<String, CreditShopData> objectList;

}
