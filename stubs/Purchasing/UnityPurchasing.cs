// Stand-in for the in-app purchasing package's entry point and store (UnityEngine.Purchasing):
// UnityPurchasing.Initialize sets up a local store at once. It answers unpaid: a purchase is declined
// unless a test has set StandInStore.ApprovePurchases; restoring finds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>For tests only: how the stand-in store answers.</summary>
    public static class StandInStore
    {
        /// <summary>The store whose ids the stand-in uses for storeSpecificId.</summary>
        public const string StoreName = "GooglePlay";

        /// <summary>For tests only. False (the default): every purchase is declined.</summary>
        public static bool ApprovePurchases = false;

        internal static void ResetStandIn()
        {
            ApprovePurchases = false;
        }
    }

    public static class UnityPurchasing
    {
        private class Controller : IStoreController
        {
            private readonly IStoreListener listener;

            public Controller(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || products.WithID(product.definition.id) != product)
                {
                    Debug.Log("Stand-in store: unknown product, purchase failed");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!StandInStore.ApprovePurchases)
                {
                    Debug.Log("Stand-in store: purchase of " + product.definition.id + " declined");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                Debug.Log("Stand-in store: purchase of " + product.definition.id + " approved by the test");
                // The PurchaseProcessingResult that ProcessPurchase returns is ignored here, so
                // Pending holds nothing back, unlike the package, which keeps a pending purchase
                // open until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        private class AppleExtensions : IAppleExtensions
        {
            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("Stand-in store: restore finds no purchases");
                if (callback != null)
                    callback(true);
            }
        }

        private class Extensions : IExtensionProvider
        {
            private readonly AppleExtensions apple = new AppleExtensions();

            public T GetExtension<T>() where T : IStoreExtension
            {
                object ext = apple;
                return ext is T ? (T)ext : default(T);
            }
        }

        /// <summary>
        /// Unlike the package, which answers through the listener once the store has replied, this
        /// calls OnInitialized or OnInitializeFailed before it returns.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                Debug.Log("Stand-in store: no products");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
            List<Product> products = new List<Product>();
            foreach (ProductDefinition def in builder.products)
            {
                ProductCatalogItem item = catalog.Find(def.id);
                ProductMetadata meta = item != null
                    ? new ProductMetadata(item.price, item.title, item.description, item.currency)
                    : new ProductMetadata(string.Empty, def.id, string.Empty, string.Empty);
                products.Add(new Product(def, meta, true));
            }

            Debug.Log("Stand-in store: initialised with " + products.Count + " product(s)");
            listener.OnInitialized(new Controller(listener, new ProductCollection(products)), new Extensions());
        }
    }
}
