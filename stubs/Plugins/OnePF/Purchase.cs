// Stand-in for the OpenIAB (OnePF) plug-in: a purchase record as the billing callbacks pass it.
namespace OnePF
{
    public class Purchase
    {
        public string Sku { get; private set; }

        public Purchase(string sku)
        {
            Sku = sku;
        }

        public override string ToString()
        {
            return "Purchase(" + Sku + ")";
        }
    }
}
