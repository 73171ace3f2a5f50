// Stand-in for Unity IAP's StandardPurchasingModule (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        /// <summary>
        /// Returns one shared instance that picks no store, unlike Unity's, which chooses the
        /// platform's app store.
        /// </summary>
        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }
}
