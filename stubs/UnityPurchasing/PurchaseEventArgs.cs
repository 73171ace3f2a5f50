// Stand-in for Unity IAP's PurchaseEventArgs (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }
}
