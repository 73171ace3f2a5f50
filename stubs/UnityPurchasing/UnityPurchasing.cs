// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing). There is no store here:
// initialisation always succeeds with the defined products, and every purchase is declined.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] all = new Product[builder.products.Count];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = new Product(builder.products[i]);
            }
            StoreController controller = new StoreController(listener, new ProductCollection(all));
            PurchasingRunner.Later(() => listener.OnInitialized(controller, controller));
        }
    }
}
