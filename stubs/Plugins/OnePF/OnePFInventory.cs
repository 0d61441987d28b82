// Stand-in for the OpenIAB (OnePF) plug-in: the result of the inventory query. The billing
// stand-in owns nothing, so it is empty.
using System.Collections.Generic;

namespace OnePF
{
    public class OnePFInventory
    {
        private readonly Dictionary<string, Purchase> myPurchases = new Dictionary<string, Purchase>();

        public List<string> GetAllOwnedSkus()
        {
            return new List<string>(myPurchases.Keys);
        }

        public Purchase GetPurchase(string sku)
        {
            Purchase purchase;
            myPurchases.TryGetValue(sku, out purchase);
            return purchase;
        }
    }
}
