// Stand-in for the platform's in-app billing service (billing, plain stand-in): prices from a setting; every purchase answers unpaid unless a test sets Paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Billing
{
    public class BillingResult
    {
        public string Sku;
        public bool IsPaid;
        public string Receipt;
        public string Signature;
        public float Price;
        public string Currency;
    }

    public static class BillingService
    {
        public static Dictionary<string, float> Prices;
        public static string Currency;
        public static bool Paid;
        public static List<BillingResult> Unconsumed;

        static BillingService()
        {
            Engine.OnReset += Reset;
            Reset();
        }

        public static void Reset()
        {
            // The storegoogle skus of the title data's bucks packs.
            Prices = new Dictionary<string, float>
            {
                { "bucks_pack_1", 0.99f },
                { "bucks_pack_2", 1.99f },
                { "bucks_pack_3", 4.99f },
                { "bucks_pack_4", 9.99f }
            };
            Currency = "USD";
            Paid = false;
            Unconsumed = new List<BillingResult>();
        }

        public static string PriceText(string sku)
        {
            float price;
            if (!Prices.TryGetValue(sku, out price))
            {
                return string.Empty;
            }
            string amount = price.ToString("0.00", CultureInfo.InvariantCulture);
            return Currency == "USD" ? "$" + amount : amount + " " + Currency;
        }

        public static void Purchase(string sku, Action<BillingResult> done)
        {
            Debug.Log("[Billing] Purchase " + sku);
            Engine.Later(() =>
            {
                BillingResult result = new BillingResult { Sku = sku, Currency = Currency };
                float price;
                if (Prices.TryGetValue(sku, out price))
                {
                    result.Price = price;
                    if (Paid)
                    {
                        Dictionary<string, object> receipt = new Dictionary<string, object>
                        {
                            { "orderId", "ORDER-" + Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant() },
                            { "productId", sku },
                            { "price", price },
                            { "currency", Currency }
                        };
                        result.IsPaid = true;
                        result.Receipt = JsonSerializer.Serialize(receipt);
                        // In this stub the signature is only a Base64 SHA-256 hash of the receipt.
                        // Google Play instead signs the purchase data with the app's RSA key, and
                        // a check against that key would reject this value.
                        result.Signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(result.Receipt)));
                        Unconsumed.Add(result);
                    }
                }
                Debug.Log("[Billing] " + sku + (result.IsPaid ? " paid: " + result.Receipt : " not paid"));
                done(result);
            });
        }

        public static void Consume(BillingResult purchase)
        {
            Unconsumed.Remove(purchase);
            Debug.Log("[Billing] Consume " + purchase.Sku);
        }
    }
}
