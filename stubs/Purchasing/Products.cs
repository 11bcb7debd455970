// Stand-in for the in-app purchasing package's products (UnityEngine.Purchasing): Product, its
// definition and metadata, and the controller's ProductCollection.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public override string ToString()
        {
            return id + " (" + storeSpecificId + ", " + type + ")";
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }

        public ProductMetadata(string priceString, string title, string description, string currencyCode)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        public Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
        {
            this.definition = definition;
            this.metadata = metadata;
            this.availableToPurchase = availableToPurchase;
        }

        public override string ToString()
        {
            return "Product " + definition;
        }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        public ProductCollection(IEnumerable<Product> products)
        {
            this.products = new List<Product>(products).ToArray();
        }

        public Product[] all
        {
            get { return products; }
        }

        /// <summary>Finds a product by its own id first, then by its store-specific id; null if none.</summary>
        public Product WithID(string id)
        {
            foreach (Product p in products)
            {
                if (p.definition.id == id)
                    return p;
            }
            foreach (Product p in products)
            {
                if (p.definition.storeSpecificId == id)
                    return p;
            }
            return null;
        }
    }
}
