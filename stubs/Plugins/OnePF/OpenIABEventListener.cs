// Stand-in for the OpenIAB (OnePF) plug-in's event listener: the MonoBehaviour base class whose
// virtual handlers receive the billing results. Init starts the inventory query, which a frame later
// answers with an empty inventory (nothing owned).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class OpenIABEventListener : MonoBehaviour
    {
        private static readonly List<OpenIABEventListener> myListeners = new List<OpenIABEventListener>();

        protected void Init(string publicKey)
        {
            if (!myListeners.Contains(this))
            {
                myListeners.Add(this);
            }
            StartCoroutine(QueryInventory());
        }

        private IEnumerator QueryInventory()
        {
            yield return null;
            queryInventorySucceededEvent(new OnePFInventory());
        }

        protected virtual void purchaseSucceededEvent(Purchase purchase)
        {
        }

        protected virtual void queryInventorySucceededEvent(OnePFInventory inventory)
        {
        }

        internal void DeliverPurchase(Purchase purchase)
        {
            purchaseSucceededEvent(purchase);
        }

        // The initialised listeners that are not destroyed.
        internal static List<OpenIABEventListener> LiveListeners()
        {
            myListeners.RemoveAll(l => !l);
            return new List<OpenIABEventListener>(myListeners);
        }
    }
}
