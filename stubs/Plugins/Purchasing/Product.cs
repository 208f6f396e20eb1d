// Stand-in for Unity IAP (a billing service): it declines every purchase unless a test approves one.
// This file: products, the purchase event and the outcomes the store reports.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        ExistingPurchasePending,
        PaymentDeclined,
    }

    public enum InitializationFailureReason
    {
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }

        /// <summary>The game's general ID of the product.</summary>
        public string id { get; }

        /// <summary>The product's ID in the store it is sold in.</summary>
        public string storeSpecificId { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }

        /// <summary>Every product the builder gave is for sale here.</summary>
        public bool availableToPurchase => true;

        /// <summary>The receipt of the last paid purchase of this product: null until one is paid.</summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Dictionary<string, Product> m_ById = new Dictionary<string, Product>();

        internal ProductCollection(IEnumerable<Product> products)
        {
            foreach (Product product in products)
            {
                m_ById[product.definition.id] = product;
            }
        }

        /// <summary>The product of that general ID, or null when there is none.</summary>
        public Product WithID(string id) => id != null && m_ById.TryGetValue(id, out Product product) ? product : null;
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }
}
