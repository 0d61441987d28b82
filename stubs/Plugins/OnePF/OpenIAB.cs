// Stand-in for the OpenIAB (OnePF) in-app billing plug-in: no store is reached and every purchase
// answers unpaid. Only a test's own call to StandInDeliverPurchase delivers a paid purchase.
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public static class OpenIAB
    {
        private static readonly Dictionary<string, Dictionary<string, string>> mySkuMap =
            new Dictionary<string, Dictionary<string, string>>();

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            Dictionary<string, string> stores;
            if (!mySkuMap.TryGetValue(sku, out stores))
            {
                stores = new Dictionary<string, string>();
                mySkuMap[sku] = stores;
            }
            stores[storeName] = storeSku;
        }

        /// <summary>No store is reached: the purchase always fails.</summary>
        public static void purchaseProduct(string sku, string developerPayload)
        {
            Debug.Log("purchase failed: " + sku);
        }

        public static void consumeProduct(Purchase purchase)
        {
            Debug.Log("consume product: " + (purchase == null ? "(none)" : purchase.Sku));
        }

        /// <summary>Test hook: delivers a paid purchase of sku to every live listener
        /// (OpenIABEventListener.purchaseSucceededEvent). Nothing in the game calls it.</summary>
        public static void StandInDeliverPurchase(string sku)
        {
            Purchase purchase = new Purchase(sku);
            foreach (OpenIABEventListener listener in OpenIABEventListener.LiveListeners())
            {
                listener.DeliverPurchase(purchase);
            }
        }
    }
}
