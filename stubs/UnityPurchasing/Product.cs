// Stand-in for Unity IAP's Product (UnityEngine.Purchasing). No store has priced it and nothing
// has been bought, so the price text is empty and there is no receipt.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(string.Empty);
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get { return true; } }
        public string receipt { get { return null; } }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }
}
