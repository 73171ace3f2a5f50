// Stand-in for Unity IAP's store controller and its extensions (UnityEngine.Purchasing). Purchases
// answer on a later frame, declined.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(products.WithID(productId));
        }

        public void InitiatePurchase(Product product)
        {
            PurchasingRunner.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        /// <summary>
        /// Always empty here. Unity's Apple extension fills it from App Store product data, keyed
        /// by product id.
        /// </summary>
        public Dictionary<string, string> GetIntroductoryPriceDictionary()
        {
            return new Dictionary<string, string>();
        }

        public string GetTransactionReceiptForProduct(Product product)
        {
            return product.receipt;
        }
    }
}
