// Stand-in for Unity IAP's IAppleExtensions (UnityEngine.Purchasing).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Declares just two members, unlike Unity IAP's interface, which also has RestoreTransactions.
    /// </summary>
    public interface IAppleExtensions : IStoreExtension
    {
        Dictionary<string, string> GetIntroductoryPriceDictionary();
        string GetTransactionReceiptForProduct(Product product);
    }
}
