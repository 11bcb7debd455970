// Stand-in for the in-app purchasing package's product catalog (UnityEngine.Purchasing): reads the
// TextAsset "IAPProductCatalog" (JSON: products[] with id, type, title, description, price, currency,
// storeIDs[] {store, id}).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public class StoreID
    {
        public string store;
        public string id;

        public StoreID(string store, string id)
        {
            this.store = store;
            this.id = id;
        }
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public string title = string.Empty;
        public string description = string.Empty;
        public string price = string.Empty;
        public string currency = string.Empty;
        private readonly List<StoreID> storeIDs = new List<StoreID>();

        public ICollection<StoreID> allStoreIDs
        {
            get { return storeIDs; }
        }
    }

    public class ProductCatalog
    {
        private readonly List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts
        {
            get { return products; }
        }

        /// <summary>An empty catalog when the resource is missing.</summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            ProductCatalog catalog = new ProductCatalog();
            TextAsset asset = Resources.Load("IAPProductCatalog") as TextAsset;
            if (asset == null)
            {
                Debug.LogWarning("IAPProductCatalog not found: empty product catalog");
                return catalog;
            }

            using (JsonDocument doc = JsonDocument.Parse(asset.text))
            {
                JsonElement list;
                if (!doc.RootElement.TryGetProperty("products", out list))
                    return catalog;

                foreach (JsonElement p in list.EnumerateArray())
                {
                    ProductCatalogItem item = new ProductCatalogItem();
                    item.id = Text(p, "id");
                    item.type = (ProductType)Enum.Parse(typeof(ProductType), Text(p, "type"), true);
                    item.title = Text(p, "title");
                    item.description = Text(p, "description");
                    item.price = Text(p, "price");
                    item.currency = Text(p, "currency");

                    JsonElement ids;
                    if (p.TryGetProperty("storeIDs", out ids))
                    {
                        foreach (JsonElement s in ids.EnumerateArray())
                            item.allStoreIDs.Add(new StoreID(Text(s, "store"), Text(s, "id")));
                    }
                    catalog.products.Add(item);
                }
            }
            return catalog;
        }

        internal ProductCatalogItem Find(string id)
        {
            return products.Find(p => p.id == id);
        }

        private static string Text(JsonElement e, string name)
        {
            JsonElement v;
            if (!e.TryGetProperty(name, out v))
                return string.Empty;
            if (v.ValueKind == JsonValueKind.Number)
                return v.GetDecimal().ToString(CultureInfo.InvariantCulture);
            return v.GetString() ?? string.Empty;
        }
    }
}
