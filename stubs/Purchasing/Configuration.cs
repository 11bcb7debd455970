// Stand-in for the in-app purchasing package's configuration (UnityEngine.Purchasing):
// StandardPurchasingModule, ConfigurationBuilder and the per-store IDs table.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    /// <summary>Store-specific ids of one product: store name -> id in that store.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> idsByStore = new Dictionary<string, string>();

        public void Add(string id, string[] stores)
        {
            foreach (string store in stores)
                idsByStore[store] = id;
        }

        internal string ForStore(string store)
        {
            string id;
            return idsByStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return idsByStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        private class ChannelConfiguration : IUnityChannelConfiguration
        {
            public bool fetchReceiptPayloadOnPurchase { get; set; }
        }

        private readonly ChannelConfiguration channelConfiguration = new ChannelConfiguration();
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>The store configuration of type T, or null when the stand-in has none of that type.</summary>
        public T Configure<T>() where T : IStoreConfiguration
        {
            object config = channelConfiguration;
            return config is T ? (T)config : default(T);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        /// <summary>The stand-in store's own id (StandInStore.StoreName) is used when given, else the product id.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = storeIDs != null ? storeIDs.ForStore(StandInStore.StoreName) : null;
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeId ?? id, type));
            return this;
        }
    }
}
