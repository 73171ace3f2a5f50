// Stand-in for Unity IAP's SubscriptionManager (UnityEngine.Purchasing). Nothing is ever bought
// here, so the subscription it describes is not active.
namespace UnityEngine.Purchasing
{
    public class SubscriptionManager
    {
        readonly Product product;

        public SubscriptionManager(Product product, string intro_json)
        {
            this.product = product;
        }

        public SubscriptionInfo getSubscriptionInfo()
        {
            return new SubscriptionInfo(product.definition.id);
        }
    }
}
