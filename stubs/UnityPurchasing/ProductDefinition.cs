// Stand-in for Unity IAP's ProductDefinition (UnityEngine.Purchasing).
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            // Always equals id here, unlike Unity IAP, which can map a different store-specific
            // ID.
            storeSpecificId = id;
            this.type = type;
        }

        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }
}
