// Stand-in for Unity IAP's ProductMetadata (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Holds only the price text, unlike Unity IAP's metadata, which also has price, title and
    /// currency code.
    /// </summary>
    public class ProductMetadata
    {
        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }

        public string localizedPriceString { get; }
    }
}
