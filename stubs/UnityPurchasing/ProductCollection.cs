// Stand-in for Unity IAP's ProductCollection (UnityEngine.Purchasing).
using System;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product[] all { get; }

        /// <summary>
        /// Internal here, unlike Unity IAP's public WithID.
        /// </summary>
        internal Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }
}
